/*
 * TaskOperation describes one operation within a Task: its category, the product, crop, variety,
 * tillage or other operation involved, the application rate, depth, area and the implements used.
 * Only the Task link is required at construction. Everything else starts unset, and most setters
 * take any value, including null.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;

	using RS = RallaRia.RepresentationSystem;
	using EG = RallaRia.EIC.Models.GSx.Enums;
	using JDC = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for TaskOperation.
	/// </summary>
	public class TaskOperation
	{
		#region Constructors

		/// <param name="task"></param>
		public TaskOperation( Task task)
		{
			if( task == null )
			{
				throw new ArgumentNullException( Models.Task );
			}
			_task = task;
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
		
		/// <summary>
		/// This holds the enum's zero value until it is set.
		/// </summary>
		public EG.OperType OperationCategory
		{
			get { return _operationCategory; }
			set { _operationCategory = value; }
		}

		public Product Product
		{
			get { return _product; }
			set { _product = value; }
		}
		
		public CropVariety CropVariety
		{
			get { return _cropVariety; }
			set { _cropVariety = value; }
		}
		
		public Crop Crop
		{
			get { return _crop; }
			set { _crop = value; }
		}
		
		public Tillage Tillage
		{
			get { return _tillage; }
			set { _tillage = value; }
		}
		
		public OtherOperation OtherOperation
		{
			get { return _otherOperation; }
			set { _otherOperation = value; }
		}
		
		public RS.VariableNumber ApplicationRate
		{
			get { return _applicationRate; }
			set { _applicationRate = value; }
		}
		
		public RS.VariableNumber TaskDepth
		{
			get { return _taskDepth; }
			set { _taskDepth = value; }
		}
		
		/// <summary>
		/// TaskArea starts null like the others, but once set it can't be cleared. Assigning null
		/// throws and keeps the old area.
		/// </summary>
		public RS.VariableNumber TaskArea
		{
			get { return _taskArea; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.TaskArea );
				}
				_taskArea = value;
			}
		}
		
		/// <summary>
		/// The collection is created per operation and exposed without a setter, so implements are
		/// added to it in place.
		/// </summary>
		public ImplementCollection TaskImplementCollection
		{
			get { return _taskImplementCollection; }
		}
		#endregion

		#region Fields

		private Task _task;
		
		private Crop _crop;
		
		private EG.OperType _operationCategory;
		
		private Product _product;
		
		private CropVariety _cropVariety;
		
		private Tillage _tillage;
		
		private OtherOperation _otherOperation;
		
		private RS.VariableNumber _applicationRate;
		
		private RS.VariableNumber _taskDepth;
		
		private RS.VariableNumber _taskArea;
		
		private ImplementCollection _taskImplementCollection = new ImplementCollection();

		#endregion
	}
}
