/*
 * Defines a field-only attribute whose constructor passes its argument type unchanged to
 * ArgumentAttribute.
 */
using System;

namespace CommandLine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class DefaultArgumentAttribute : ArgumentAttribute
    {
        public DefaultArgumentAttribute(ArgumentType type)
            : base(type)
        {

        }
    }
}
