/*
 * Expression over spatial rows that exposes its value untyped and, in the generic form, typed,
 * together with its data type, null state and row comparison and equality.
 */
using System;
using RallaRia.GISGeneral.Expressions;

namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Summary description for IExpression.
	/// </summary>

	public interface IExpression 
	{
		object ObjectValue {get;}
		string Name {get; set;}
		Type DataType { get; }
		void VisitRow(SpatialRow dataRow);
		int CompareRow(SpatialRow firstRow, SpatialRow secondRow);
		bool Equals(SpatialRow firstRow, SpatialRow secondRow);
		void Reset();
		bool IsNull { get; }
	}

	public interface IExpression<T> : IExpression
	{
		T Value { get; }
	}
}
