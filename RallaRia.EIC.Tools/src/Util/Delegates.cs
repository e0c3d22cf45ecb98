/*
 * Groups callback signatures in a nested Delegates namespace: predicates, setters, invokers, and
 * file or stream creators and handlers. Callers can then pass actions such as opening a file or
 * testing a condition as arguments.
 */
using System.IO;
using RallaRia.Core.Util;

namespace RallaRia.EIC.Tools.Util
{
    namespace Delegates
    {
        public delegate bool IsTrue();

        public delegate bool XpathUtilHandler(XpathUtil util);

        public delegate void ObjectSetter<T>(T obj1, T obj2);

        public delegate bool ObjectAnalyzer<T>(T obj);

        public delegate void MethodInvoker();

        public delegate void FileHandler(string filePath);

        public delegate FileStream FileStreamCreator(string filePath);

        /// <summary>
        /// Besides the stream, returns the created directory and file names through out parameters.
        /// </summary>
        public delegate FileStream ExportFileStreamCreator(string filePath, out string dirCreated,
            out string fileCreated);

        /// <summary>
        /// Returns a stream and gives its size through the out parameter.
        /// </summary>
        public delegate Stream StreamCreator(out long size);

        public delegate void StreamHandler(Stream stream);
    }
}
