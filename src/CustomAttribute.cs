/*
 * Declares PropertyAttribute subclasses that only hold data: a field label, a title with an HTML
 * color that defaults to white, and an enum label with an optional integer order that stays an
 * empty array unless given.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class InspectorShow : PropertyAttribute
{
    public string label;
    public InspectorShow(string label)
    {
        this.label = label;
    }
}

public class TitleAttribute : PropertyAttribute
{
    public string title;
    public string htmlColor;

    public TitleAttribute(string title, string htmlColor = "#FFFFFF")
    {
        this.title = title;
        this.htmlColor = htmlColor;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class EnumNameAttribute : PropertyAttribute
{
    public string name;
    public int[] order = new int[] { };

    public EnumNameAttribute(string name)
    {
        this.name = name;
    }

    public EnumNameAttribute(string label, params int[] order)
    {
        this.name = label;
        this.order = order;
    }
}
