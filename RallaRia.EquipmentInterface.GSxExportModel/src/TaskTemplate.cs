using System;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// A placeholder for instantiated operations.
	/// </summary>
	public class TaskTemplate : IBucketItem
	{
		#region Private Member Variables
		/// <summary>
		/// The task stays null until set; the default constructor leaves it unset.
		/// </summary>
		private Task _task;
		#endregion
        
		#region Public Constructors and Destructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public TaskTemplate() 
		{}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets and sets the <see cref="Task"/> being templatized by this <see cref="TaskTemplate"/>.
		/// </summary>
		public Task Task
		{
			get { return _task; }
			set 
			{
				// Once set, the task cannot be cleared back to null.
				if(value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.Task));
				}

				_task = value; 
			}
		}
		#endregion

		#region IBucketItem Members

		/// <summary>
		/// Returns the .NET type used to bin bucket items together in an <see cref="EicDataModelRoot"/>.
		/// </summary>
		/// <returns>The .NET type used to bucket this item.</returns>
		public System.Type GetBucketType()
		{
			return GetType();
		}
		#endregion

	}
}
