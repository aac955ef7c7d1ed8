/*
 * Class-only attribute carrying one path string, set once by its constructor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[AttributeUsage(AttributeTargets.Class)]
public class BindPrefabV : Attribute
{
    public string Path { get; private set; }
    public BindPrefabV(string path)
    {
        Path = path;
    }
}
