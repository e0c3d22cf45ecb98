using System;
using RallaRia.Exceptions;


namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// An association between a <see cref="Product"/>'s <see cref="ProductRate"/> and a <see cref="TankMix"/>.
	/// </summary>
	public class TankMixComponent
	{
		#region Private Member Variables
		private TankMix _tankMix;
		private Product _product;
		private ProductRate _productRate;
		#endregion

		#region Public Constructors and Destructors
		/// <summary>
		/// Constructor taking one parameter.
		/// </summary>
		/// <param name="tankMix">The <see cref="TankMix"/> to which this <see cref="TankMixComponent"/> pertains.</param>
		public TankMixComponent(TankMix tankMix)
		{
			// A component must always belong to a tank mix; only this reference is checked in the
			// one-argument constructor.
			if (tankMix == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.TankMix));
			}

			_tankMix = tankMix;
		}

		/// <summary>
		/// Constructor taking one tank mix and two product parameters. 
		/// </summary>
		/// <param name="tankMix">The <see cref="TankMix"/> to which this <see cref="TankMixComponent"/> pertains.</param>
		/// <param name="product">The <see cref="Product"/> that was used in this component.</param>
		/// <param name="productRate">The <see cref="ProductRate"/> making up this component.</param>
		public TankMixComponent(TankMix tankMix, Product product, ProductRate productRate)
		{
			if (tankMix == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.TankMix));
			}
			
			if (product == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.Product));
			}

			// The full constructor requires a product and rate, but the properties below accept
			// null, so a component can later lose either.
			if (productRate == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.ProductRate));
			}

			// Assignment happens only after all three checks pass.
			_tankMix = tankMix;
			_product = product;
			_productRate = productRate;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets and sets the <see cref="TankMix"/> to which this <see cref="TankMixComponent"/> pertains.
		/// </summary>
		public TankMix TankMix
		{
			get { return _tankMix; }
			set 
			{
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.TankMix));
				}

				_tankMix = value; 
			}
		}

		/// <summary>
		/// Gets and sets the <see cref="Product"/> mixed into the corresponding <see cref="TankMix"/> at a rate of <see cref="TankMixComponent.ProductRate"/>.
		/// </summary>
		public Product Product
		{
			get { return _product; }
			// Null is accepted here, unlike in the three-argument constructor.
			set { _product = value; }
		}

		/// <summary>
		/// Gets and sets the application rate at which the <see cref="Product"/> was mixed into the <see cref="TankMix"/>.
		/// </summary>
		public ProductRate ProductRate
		{
			get { return _productRate; }
			set { _productRate = value; }
		}
		#endregion
	}
}
