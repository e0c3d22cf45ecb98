/*
 * TaskTemplate is a bucket item wrapping one Task. The parameterless constructor leaves Task null,
 * and afterwards the setter accepts only a non-null task.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;

	using JDC = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for TaskTemplate.
	/// </summary>
	public class TaskTemplate : IBucketItem
	{
		#region Constructors

		public TaskTemplate()
		{
		}
		#endregion



		#region Properties
		
		public Task Task
		{
			get { return _task; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.Task );
				}
				_task = value;
			}
		}
		#endregion
		#region IBucketItem Members

		public Type GetBucketType()
		{
			return this.GetType();
		}

		#endregion


		#region Fields

		private Task _task;

		#endregion
	}
}
