	using System;
	using RallaRia.UnitSystem;
	using RallaRia.RepresentationSystem;
	using RallaRia.Exceptions;
	using RallaRia.RepresentationReference;
	using RallaRia.EIC.Models.GSx.FileParser;


	namespace RallaRia.EIC.ModelsImpl.GSx.GSD
	{ //Beginning of the Keyword: TaskKeyword
    	[Keyword("Task")]
    	[Keyword("task")]
    	[Keyword("visit")]
    	[Keyword("Visit")]
	public class TaskKeyword : KeywordIntValue
	{   //Beginning of the Keyword: TaskKeyword
		#region	Constructor 
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		///   Constructor: TaskKeyword
		/// </summary>
		/// ------------------------------------------------------------------------------ 
		public TaskKeyword() : base()
		{
			 KeywordName = "Task";
		}   //End of the constructor: TaskKeyword
				#endregion Constructor 
		
		#region Store
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		/// Store: This function store the values processed by the 
		///        keyword.
		/// </summary>
		/// <param name="reader">The GSDReader object</param>
		/// <returns>None</returns>
		/// ------------------------------------------------------------------------------ 
		public override void Store(GSDReader reader) 
		{			
			if (reader == null)
			{
                ExceptionManager.Throw(new ArgumentNullException("reader"));
			}
			// This overwrites the task id each time; the "visit" keyword sets the same field.
			reader.Task.TaskID = Value;
		}	//End of the method Store
		#endregion Store
	}    //End of the Keyword: TaskKeyword
}
