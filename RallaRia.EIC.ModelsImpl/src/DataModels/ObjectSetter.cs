/*
 * Declares an internal contravariant delegate that takes two values of one type and returns
 * nothing.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels
{
    internal delegate void ObjectSetter<in T>(T obj1, T obj2);
}
