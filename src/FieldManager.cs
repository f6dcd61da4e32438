/*
 * Keeps a list of every Field found at Awake, ordered by number, and answers lookups by number, QR
 * string or image target through a static Instance. Lookups use First, so a missing match throws
 * InvalidOperationException.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vuforia;

public class FieldManager : MonoBehaviour
{
    [SerializeField]
    private List<Field> gameFields;

    private static FieldManager instance;
    public static FieldManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        // Replaces any list set in the Inspector. Only active Fields that exist at Awake are
        // included.
        gameFields = FindObjectsOfType<Field>().OrderBy(x => x.number).ToList();
    }

    public string GetNamedField(string qr)
    {
        var temp = gameFields.Where(x => x.qr.Equals(qr)).First();

        // Expects numbers 0 to Count-1. With 10 fields, 0 is "Start", 9 is "Finish" and 4 is "4".
        if (temp.number == 0) { return "Start"; }
        else if (temp.number == gameFields.Count - 1) { return "Finish"; }
        else { return temp.number.ToString(); }
    }

    public Field GetFieldByNumber(int number)
    {
        return gameFields.Where(x => x.number == number).First();
    }

    public Field GetFieldByImageTarget(ImageTargetBehaviour imageTarget)
    {
        return gameFields.Where(x => x.imageTarget == imageTarget).First();
    }

    public Field GetFieldByQR(string qr)
    {
        return gameFields.Where(x => x.qr.Equals(qr)).First();
    }

    public List<Field> GetFieldList()
    {
        // Returns the manager's own list, so changes made by callers affect later lookups.
        return gameFields;
    }
}
