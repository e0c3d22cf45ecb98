/*
 * Kinds of attribute value, with zero reserved for an unknown type.
 */
namespace RallaRia.GISGeneral
{
	public enum AttributeType
	{
		AttrTypeUnknown = 0,
		AttrTypeString  = 1,
		AttrTypeNumber  = 2,
		AttrTypeFloat   = 3,
		AttrTypeBoolean = 4,
		AttrTypeDate	= 5,
	}
}
