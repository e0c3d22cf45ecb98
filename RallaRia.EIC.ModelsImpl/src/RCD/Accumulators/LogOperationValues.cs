/*
 * Holds a log operation's name, group id and numeric value, all set once by the constructor and
 * exposed only through read-only getters.
 */
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.RCD.Accumulators
{
  public class LogOperationValues
  {
    private string name;
    private INumber value;
    private int logOperationGroupId;

    /// <summary>
    /// Arguments are stored as given, without checks, so a null name or value is returned unchanged
    /// by the getters.
    /// </summary>
    public LogOperationValues(string logOperationName,int logOperationGroupId, INumber value)
    {
      this.name = logOperationName;
      this.logOperationGroupId = logOperationGroupId;
      this.value = value;
    }

    public string LogOperationName
    {
      get
      {
        return this.name;
        
      }
    }

    public int LogOperationGroupId
    {
      get 
      {
        return this.logOperationGroupId;
      }   
    }

    public INumber Value
    {
      get
      {
        return this.value;
      }
    }
  }
}
