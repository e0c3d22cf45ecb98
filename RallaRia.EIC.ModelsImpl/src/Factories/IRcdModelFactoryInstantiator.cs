/*
 * Declares how callers get both factory kinds from the same card path and display information.
 */
using RallaRia.EIC.Models;

namespace RallaRia.EIC.ModelsImpl.Factories
{

  public interface IRcdModelFactoryInstantiator
  {

    IRcdModelFactory CreateModelFactory(string cardPath, DisplayInfo displayInfo);
    IRcdProfileModelFactory CreateProfileModelFactory(string cardPath, DisplayInfo displayInfo);

  }

}
