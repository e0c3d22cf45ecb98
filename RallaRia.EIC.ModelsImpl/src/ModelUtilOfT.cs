using System;

namespace RallaRia.EIC.ModelsImpl
{
    /// <summary>
    /// Value helpers of the entity class <typeparamref name="T"/> (aliased as ModelUtil in the
    /// older spatial item files): the messages name the entity.
    /// </summary>
    internal static class ModelUtil<T>
    {
        /// <summary>
        /// Hands the stored value out as it is.
        /// </summary>
        internal static TValue ToInterface<TValue>(TValue value)
        {
            return value;
        }

        /// <summary>
        /// Throws ArgumentNullException, naming the entity and the parameter, for a null value.
        /// </summary>
        internal static void ValidateNotNull(object value, string paramName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(paramName, typeof(T).Name + "." + paramName);
            }
        }

        /// <summary>
        /// Stores the value in the field.
        /// </summary>
        internal static void CopyInto<TValue>(ref TValue field, TValue value)
        {
            field = value;
        }
    }
}
