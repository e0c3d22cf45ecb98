/*
 * Callback signatures for deleting figures by index list, changing figure properties and geometry,
 * and supplying a shape's value for a named attribute.
 */
namespace RallaRia.GISGeneral
{
	public delegate void FigureDeletedHandler(object sender, System.Collections.Generic.List<int> indexes );

	public delegate void FigurePropertiesChangedHandler(object sender, System.Collections.Generic.List<RateColorItem> updatedProperties );

	public delegate void GeometryChangedHandler(object sender, GeometryChangedEventArgs ge );	

	public delegate object AttributeValueProvider(IGisShape shape, string attributeName);
}
