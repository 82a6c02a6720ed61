// Stand-in for the MVVM framework (uFrame 1.x family): the attributes that the generated code puts on
// view models, views and controllers. Only Inject has an effect (Container.InjectAll reads it).
using System;

[AttributeUsage(AttributeTargets.Class)]
public class DiagramInfoAttribute : Attribute
{
    public DiagramInfoAttribute(string diagramName) { }
}

[AttributeUsage(AttributeTargets.Field)]
public class UFGroupAttribute : Attribute
{
    public UFGroupAttribute(string name) { }
}

[AttributeUsage(AttributeTargets.Field)]
public class UFToggleGroupAttribute : Attribute
{
    public UFToggleGroupAttribute(string name) { }
}

[AttributeUsage(AttributeTargets.Field)]
public class UFRequireInstanceMethodAttribute : Attribute
{
    public UFRequireInstanceMethodAttribute(string methodName) { }
}

/// <summary>Marks a property that Container.InjectAll fills with the instance registered for its type.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}
