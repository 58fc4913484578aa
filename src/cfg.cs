/*
 * Holds the program's version string as one static field.
 */
using UnityEngine;
[System.Serializable]
public class cfg {
    static public string versao="1.00.20120404.0842";
}
