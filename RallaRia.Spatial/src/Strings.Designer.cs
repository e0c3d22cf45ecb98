using System.Resources;

/// <summary>
/// The resource half of Strings: the texts live in Strings.resx, embedded as RallaRia.Spatial.Strings.resources.
/// </summary>
internal partial class Strings
{
	private static ResourceManager resourceMan;

	internal static ResourceManager ResourceManager
	{
		get
		{
			if (object.ReferenceEquals(resourceMan, null))
			{
				resourceMan = new ResourceManager("RallaRia.Spatial.Strings", typeof(Strings).Assembly);
			}
			return resourceMan;
		}
	}

	internal static string CannotModifyPartBoundary
	{
		get	{	return GetResourceString("CannotModifyPartBoundary");	}
	}

	internal static string CardinalityException
	{
		get	{	return GetResourceString("CardinalityException");	}
	}

	internal static string DuplicateGeometryShape
	{
		get	{	return GetResourceString("DuplicateGeometryShape");	}
	}

	internal static string EntityException
	{
		get	{	return GetResourceString("EntityException");	}
	}

	internal static string ExportException
	{
		get	{	return GetResourceString("ExportException");	}
	}

	internal static string FractionalDigits
	{
		get	{	return GetResourceString("FractionalDigits");	}
	}

	internal static string HostApplicationException
	{
		get	{	return GetResourceString("HostApplicationException");	}
	}

	internal static string ImportException
	{
		get	{	return GetResourceString("ImportException");	}
	}

	internal static string InvalidExclusion
	{
		get	{	return GetResourceString("InvalidExclusion");	}
	}

	internal static string InvalidInclusion
	{
		get	{	return GetResourceString("InvalidInclusion");	}
	}

	internal static string InvalidRangeType
	{
		get	{	return GetResourceString("InvalidRangeType");	}
	}

	internal static string InvalidType
	{
		get	{	return GetResourceString("InvalidType");	}
	}

	internal static string LengthString
	{
		get	{	return GetResourceString("LengthString");	}
	}

	internal static string MaxExclusive
	{
		get	{	return GetResourceString("MaxExclusive");	}
	}

	internal static string MaxInclusive
	{
		get	{	return GetResourceString("MaxInclusive");	}
	}

	internal static string MaxLength
	{
		get	{	return GetResourceString("MaxLength");	}
	}

	internal static string MinExclusive
	{
		get	{	return GetResourceString("MinExclusive");	}
	}

	internal static string MinInclusive
	{
		get	{	return GetResourceString("MinInclusive");	}
	}

	internal static string MinLength
	{
		get	{	return GetResourceString("MinLength");	}
	}

	internal static string MinMaxOccurs
	{
		get	{	return GetResourceString("MinMaxOccurs");	}
	}

	internal static string ModelInfoException
	{
		get	{	return GetResourceString("ModelInfoException");	}
	}

	internal static string ObjectRequired
	{
		get	{	return GetResourceString("ObjectRequired");	}
	}

	internal static string PatternString
	{
		get	{	return GetResourceString("PatternString");	}
	}

	internal static string SchemaCompileException
	{
		get	{	return GetResourceString("SchemaCompileException");	}
	}

	internal static string SchemaException
	{
		get	{	return GetResourceString("SchemaException");	}
	}

	internal static string TargetApplicationException
	{
		get	{	return GetResourceString("TargetApplicationException");	}
	}

	internal static string TotalDigits
	{
		get	{	return GetResourceString("TotalDigits");	}
	}

	internal static string Unbounded
	{
		get	{	return GetResourceString("Unbounded");	}
	}

	internal static string ValidationException
	{
		get	{	return GetResourceString("ValidationException");	}
	}
}
