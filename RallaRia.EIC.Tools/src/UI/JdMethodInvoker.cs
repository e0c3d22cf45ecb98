/*
 * Delegate taking any number of arguments as a params object array and returning nothing.
 */
namespace RallaRia.EIC.Tools.UI
{
    public delegate void JdMethodInvoker(params object[] arg);
}
