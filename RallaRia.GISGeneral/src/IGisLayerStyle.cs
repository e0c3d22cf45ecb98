/*
 * Fill and outline appearance of a layer: colours, fill pattern, outline width and pen.
 */
namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Summary description for IGisLayerStyle.
	/// </summary>
	/// 
		
	public interface IGisLayerStyle
	{
		System.Drawing.Color FillColor { get; set;}
		System.Drawing.Color OutlineColor { get; set;}
		LayerPattern Pattern { get; set;}
		int OutlineWidth { get; set;}
		LayerPen OutlinePen { get; set;}
	}
}
