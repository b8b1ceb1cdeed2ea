// Stand-in for UnityEngine's inspector attributes (Header, TextArea, Space, Range, Tooltip,
// HideInInspector, SerializeField ...): markers only.
using System;

namespace UnityEngine
{
    public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } }
    /// <summary>
    /// Drops min and max, which Unity's RangeAttribute keeps as public fields.
    /// </summary>
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
}
