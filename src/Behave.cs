/*
 * Empty serializable class with only a parameterless constructor.
 */
using System;

[Serializable]
public class Behave
{
    public Behave()
    {
    }
}
