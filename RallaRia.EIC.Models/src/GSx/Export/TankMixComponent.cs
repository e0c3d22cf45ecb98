/*
 * TankMixComponent pairs a Product with its ProductRate inside one TankMix. The TankMix
 * back-reference is required by both constructors and by its setter. Product and rate are required
 * only by the three-argument constructor; the one-argument constructor leaves them null, and their
 * setters accept null.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;

	using RS = RallaRia.RepresentationSystem;
	using JDC = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for TankMixComponent.
	/// </summary>
	public class TankMixComponent
	{
		#region Constructors
		
		/// <param name="tankMix"></param>
		public TankMixComponent(TankMix tankMix)
		{
			if( tankMix == null )
			{
				throw new ArgumentNullException( Models.TankMix );
			}
			_tankMix = tankMix;
		}

		/// <param name="tankMix"></param>
		/// <param name="product"></param>
		/// <param name="productRate"></param>
		public TankMixComponent(  TankMix tankMix,  Product product,  ProductRate productRate  )
		{
			// Checks run in the order tank mix, product, rate, so the first null among them
			// decides which exception message is raised.
			if( tankMix == null )
			{
				throw new ArgumentNullException( Models.TankMix );
			}
			if( product == null )
			{
				throw new ArgumentNullException( Models.Product );
			}
			if( productRate == null )
			{
				throw new ArgumentNullException( Models.ProductRate );
			}
			_tankMix = tankMix;
			_product = product;
			_productRate = productRate;
		}
		#endregion



		#region Properties
		
		public TankMix TankMix
		{
			get { return _tankMix; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.TankMix );
				}
				_tankMix = value;
			}
		}
		
		public Product Product
		{
			get { return _product; }
			set { _product = value; }
		}
		
		public ProductRate ProductRate
		{
			get { return _productRate; }
			set { _productRate = value; }
		}
		#endregion



		#region Fields

		private TankMix _tankMix;
		
		private Product _product;
		 
		private ProductRate _productRate;

		#endregion
	}
}
