using System;

// Marks a field that the inspector shows read-only.
[AttributeUsage( AttributeTargets.Field )]
public class DisableAttribute : Attribute
{
}
