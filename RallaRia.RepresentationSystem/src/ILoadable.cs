/*
 * Declares a Load operation whose flag asks for locale-dependent content only.
 */
namespace RallaRia.RepresentationSystem
{
	public interface ILoadable
    {
        void Load(bool localeDependentOnly);
	}
}
