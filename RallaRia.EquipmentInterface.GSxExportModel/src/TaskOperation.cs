using System;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// An operation.
	/// </summary>
	public class TaskOperation
	{
		#region Private Member Variables
		private Task _task;
		private Crop _crop;
		/// <summary>
		/// OperType is stored as is, with no check that it matches the product, tillage or other
		/// operation set.
		/// </summary>
		private OperType _operationCategory;
		private Product _product;
		private CropVariety _cropVariety;
		private Tillage _tillage;
		private OtherOperation _otherOperation;
		/// <summary>
		/// Unlike TaskArea, the rate and depth accept null and are not checked for domain.
		/// </summary>
		private VariableNumber _applicationRate;
		private VariableNumber _taskDepth;
		private VariableNumber _taskArea;
		/// <summary>
		/// The implement collection is created once and exposed read-only, so callers fill it in
		/// place.
		/// </summary>
		private ImplementCollection _taskImplementCollection = new ImplementCollection();
		#endregion

		#region Public Constructors and Destructors
		/// <summary>
		/// Constructor taking the owning <see cref="Task"/>.
		/// </summary>
		public TaskOperation(Task task)
		{
			if (task == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.Task));
			}

			_task = task;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets and sets the <see cref="Task"/> to which this <see cref="TaskOperation"/> pertains.
		/// </summary>
		public Task Task
		{
			get { return _task; }
			set 
			{
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.Task));
				}

				_task = value; 
			}
		}

		/// <summary>
		/// Gets and sets a value of type <see cref="RallaRia.EquipmentInterface.GSxProviderCommon.OperType"/> that categorizes the operation performed, such as tillage or fertilizer.
		/// </summary>
		public OperType OperationCategory 
		{
			get { return _operationCategory; }
			set { _operationCategory = value; }
		}

		/// <summary>
		/// Gets and sets the product applied to the field in this operation.
		/// </summary>
		public Product Product 
		{
			get { return _product; }
			set { _product = value; }
		}

		/// <summary>
		/// Gets and sets the <see cref="CropVariety"/> applied to the field during this operation.
		/// </summary>
		public CropVariety CropVariety 
		{
			get { return _cropVariety; }
			set { _cropVariety = value; }
		}

		/// <summary>
		/// Gets and sets the <see cref="Crop"/> applied to the field during this operation.
		/// </summary>
		public Crop Crop 
		{
			get { return _crop; }
			set { _crop = value; }
		}

		/// <summary>
		/// Gets and sets the tillage performed in this operation.
		/// </summary>
		public Tillage Tillage
		{
			get { return _tillage; }
			set { _tillage = value; }
		}

		/// <summary>
		/// Gets and sets other operations performed, for instance harvest.
		/// </summary>
		public OtherOperation OtherOperation 
		{
			get { return _otherOperation; }
			set { _otherOperation = value; }
		}

		/// <summary>
		/// Gets and sets the application rate for the product applied during this operation.
		/// </summary>
		public VariableNumber ApplicationRate
		{
			get { return _applicationRate; }
			set { _applicationRate = value; }
		}

		/// <summary>
		/// Gets and sets the task depth for this <see cref="TaskOperation"/>.
		/// </summary>
		public VariableNumber TaskDepth 
		{
			get { return _taskDepth; }
			set { _taskDepth = value; }
		}

		/// <summary>
		/// Gets and sets the total area covered by the <see cref="Task"/>.
		/// </summary>
		public VariableNumber TaskArea 
		{
			get { return _taskArea; }
			set 
			{ 
				// Only TaskArea rejects null among the measured values of an operation.
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.TaskArea));
				}

				_taskArea = value; 
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="Implement"/> objects that were used or planned for use in the <see cref="Task"/>.
		/// </summary>
		public ImplementCollection TaskImplementCollection
		{
			get { return _taskImplementCollection; }
		}
		#endregion
	}
}
