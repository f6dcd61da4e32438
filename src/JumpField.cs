/*
 * Jumps to a given field, or moves back as many fields as Config.NAME has characters.
 */
using UnityEngine;

public class JumpField : MonoBehaviour
{

    public void Jump(int i)
    {
        GameManager.Instance.JumpField(i);
    }

    public void JumpBackWithNameLength()
    {
        GameManager.Instance.IncreaseField(-Config.NAME.Length);
    }
}
