// Stand-in for the mesh animation plug-in's types that src/ names: a point cache animation whose
// time runs by its speed while it is animated, and the two types MegaModContext holds.
using UnityEngine;

public class MegaPointCache : MonoBehaviour
{
    public bool animated;
    public float speed = 1;
    public float time;

    private void Update()
    {
        if (animated) time += speed * Time.deltaTime;
    }
}

public class MegaBox3
{
}

public class MegaModifiers : MonoBehaviour
{
}
