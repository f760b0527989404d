/*
 * Reflection helpers that describe fixed-size array fields of marshalled structures: the element
 * count declared by the field's MarshalAs attribute, and the array's element type.
 */
using System;

using LordeNo.Common;


namespace LordeNo.DataSource.ArmFluxus
{
    internal static class FieldInfoExtensions
    {
        /// <summary>
        /// Returns 0 when the field has no MarshalAs attribute. 0 is also SizeConst's value when
        /// the attribute leaves it unset.
        /// </summary>
        public static int GetElementCount(this System.Reflection.FieldInfo field)
        {
            object[] marshalAsAttributes = field.GetCustomAttributes(typeof(System.Runtime.InteropServices.MarshalAsAttribute), false);

            if (marshalAsAttributes == null) return 0;
            if (marshalAsAttributes.Length == 0) return 0;

            System.Runtime.InteropServices.MarshalAsAttribute marshalAsAttribute = marshalAsAttributes[0] as System.Runtime.InteropServices.MarshalAsAttribute;
            if (marshalAsAttribute == null) return 0;

            return marshalAsAttribute.SizeConst;
        }

        /// <summary>
        /// Null means the field is not an array.
        /// </summary>
        public static Type GetElementType(this System.Reflection.FieldInfo field)
        {
            Type type = field.FieldType;

            if (!type.IsArray) return null; // Type is not an array

            return type.GetElementType();
        }
    }
}
