/*
 * Merges a series of IValueType samples into one value by average, total, minimum or maximum, or
 * by keeping one sample. ValueMerge builds a worker lazily from the first non-null sample it
 * receives. It chooses the worker by the sample's kind and by the merge mode or merge type given
 * to its constructor, then forwards that sample and every later one to the worker. The worker
 * holds the running state: Clear empties it but keeps its kind, while Reset discards it so the
 * next sample chooses again. Null samples are ignored throughout, and GetResult yields null before
 * any sample arrives.
 */
using System;
using RallaRia.UnitSystem;

namespace RallaRia.RepresentationSystem
{
	/// <summary>
	/// Each worker owns its running state. AddValue folds one sample in, GetResult reads the merged
	/// value without ending the merge, and Clear returns the worker to its empty state.
	/// </summary>
	internal abstract class ValueMergeWorker
	{
		public abstract void AddValue(IValueType sample);
		public abstract IValueType GetResult();
		public abstract void Clear();
	}

	internal class ValueMergeWorkerINumberAverage : ValueMergeWorker
	{
		/// <summary>
		/// Running sum. It starts as a clone of the first sample, so later in-place additions leave
		/// the caller's object untouched.
		/// </summary>
		private INumber _accumulator;
		/// <summary>
		/// Counts only non-null samples, because nulls return before either increment.
		/// </summary>
		private long _occurences;

		public override void AddValue(IValueType sample)
		{
			if(NorvaZo.IsNull(sample))
			{
				return;
			}
			if(NorvaZo.IsNull(_accumulator))
			{
				++_occurences;
				_accumulator = (INumber)((ICloneable)sample).Clone();
			}
			else
			{
				++_occurences;
				_accumulator.AddInPlace((INumber)sample);
			}
		}
		public override IValueType GetResult()
		{
			if(_occurences > 0)
			{
				// The sum is cloned before dividing, so further AddValue calls keep adding to the
				// undivided total.
				INumber result = (INumber)((ICloneable)_accumulator).Clone();
				// For samples 2, 4 and 9 the sum is 15 and the count is 3, so SourceValue becomes
				// 15 / 3 = 5, kept in the sum's own SourceUnitOfMeasure.
				result.SetSource(result.SourceUnitOfMeasure, result.SourceValue / _occurences);
				return result;
			}
			// No non-null sample has arrived since construction or Clear, so there is nothing to
			// average.
			return null;
		}
		public override void Clear()
		{
			_occurences = 0;
			_accumulator = null;
		}
	}
	internal class ValueMergeWorkerINumberTotal : ValueMergeWorker
	{
		private INumber _accumulator;

		public override void AddValue(IValueType sample)
		{
			if(NorvaZo.IsNull(sample))
			{
				return;
			}
			if(NorvaZo.IsNull(_accumulator))
			{
				_accumulator = (INumber)((ICloneable)sample).Clone();
			}
			else
			{
				_accumulator.AddInPlace((INumber)sample);
			}
		}
		public override IValueType GetResult()
		{
			if(_accumulator != null)
			{
				// Returns the running sum object itself, not a copy.
				return _accumulator;
			}
			return null;
		}
		public override void Clear()
		{
			_accumulator = null;
		}
	}
	internal class ValueMergeWorkerINumberMinimum : ValueMergeWorker
	{
		private INumber _minimum;

		public override void AddValue(IValueType sample)
		{
			if(!NorvaZo.IsNull(sample))
			{
				if(_minimum != null)
				{
					// The test is less-than-or-equal, so on a tie a clone of the newer sample
					// replaces the stored minimum.
					if(NorvaZo.LessThanOrEqual((INumber)sample ,_minimum))
					{
						_minimum = (INumber)((ICloneable)sample).Clone();
					}
				}
				else
				{
					_minimum = (INumber)((ICloneable)sample).Clone();
				}

			}
		}
		public override IValueType GetResult()
		{
			if(_minimum != null)
			{
				return _minimum;
			}
			return null;
		}
		public override void Clear()
		{
			_minimum = null;
		}
	}
	internal class ValueMergeWorkerINumberMaximum : ValueMergeWorker
	{
		private INumber _maximum;

		public override void AddValue(IValueType sample)
		{
			if(!NorvaZo.IsNull(sample))
			{
				if(_maximum != null)
				{
					// The test is greater-than-or-equal, so on a tie a clone of the newer sample
					// replaces the stored maximum.
					if(NorvaZo.GreaterThanOrEqual((INumber)sample, _maximum))
					{
						_maximum = (INumber)((ICloneable)sample).Clone();
					}
				}
				else
				{
					_maximum = (INumber)((ICloneable)sample).Clone();
				}

			}
		}
		public override IValueType GetResult()
		{
			if(_maximum != null)
			{
				return _maximum;
			}
			return null;
		}
		public override void Clear()
		{
			_maximum = null;
		}
	}
	internal class ValueMergeWorkerRandomSample : ValueMergeWorker
	{
		private IValueType _sample;
		private bool _valueAcquired;

		public override void AddValue(IValueType sample)
		{
			// Only the first non-null sample is kept; every later sample is ignored until Clear
			// resets _valueAcquired.
			if(!NorvaZo.IsNull(sample) && !_valueAcquired)
			{
				_valueAcquired = true;
				_sample = (IValueType)((System.ICloneable)sample).Clone();
			}
		}
		public override IValueType GetResult()
		{
			if(_valueAcquired)
			{
				return _sample;
			}
			else
			{
				// Unlike the numeric workers, which return null when empty, this worker throws
				// when it holds no sample.
				throw new ApplicationException("AddValue must be called prior to GetResult!");
			}
		}
		public override void Clear()
		{
			_sample = null;
			_valueAcquired = false;
		}
	}

	internal class ValueMergeWorkerBaseNumberTotal : ValueMergeWorker
	{
		private RallaRia.UnitSystem.BaseNumber _accumulator;

		public override void AddValue(IValueType sample)
		{
			if(NorvaZo.IsNull(sample))
			{
				return;
			}
			if(NorvaZo.IsNull(_accumulator))
			{
				// The first sample is cast directly to BaseNumber; later samples are added as
				// INumber.
				_accumulator = (BaseNumber)((ICloneable)sample).Clone();
			}
			else
			{
				_accumulator.AddInPlace((INumber)sample);
			}
		}
		public override IValueType GetResult()
		{
			if(_accumulator != null)
			{
				return _accumulator;
			}
			return null;
		}
		public override void Clear()
		{
			_accumulator = null;
		}
	}

	internal class ValueMergeWorkerBaseNumberAverage : ValueMergeWorker
	{
		private RallaRia.UnitSystem.BaseNumber _accumulator;
		private long _occurences;

		public override void AddValue(IValueType sample)
		{
			if(NorvaZo.IsNull(sample))
			{
				return;
			}
			if(NorvaZo.IsNull(_accumulator))
			{
				++_occurences;
				_accumulator = (BaseNumber)((ICloneable)sample).Clone();
			}
			else
			{
				++_occurences;
				_accumulator.AddInPlace((INumber)sample);
			}
		}
		public override IValueType GetResult()
		{
			if(_occurences > 0)
			{
				BaseNumber result = (BaseNumber)((ICloneable)_accumulator).Clone();
				// This is the same division as the INumber average: the sum is cloned, then its
				// SourceValue is divided by the count of non-null samples.
				result.SetSource(result.SourceUnitOfMeasure, result.SourceValue / _occurences);
				return result;
			}
			return null;
		}
		public override void Clear()
		{
			_occurences = 0;
			_accumulator = null;
		}
	}

	/// <summary>
	/// Helper class for mergeing multiple values
	/// </summary>
	public class ValueMerge
	{
		/// <summary>
		/// Null unless the mode constructor set it. When set, it overrides _valueMergeType in
		/// worker selection.
		/// </summary>
		private readonly ValueMergeMode? _valueMergeMode;
		readonly ValueMergeType _valueMergeType;
		/// <summary>
		/// Created by the first non-null sample in AddValue; its kind stays fixed until Reset.
		/// </summary>
		private ValueMergeWorker _worker;

		/// <summary>
		/// Initializes a new instance of ValueMerge.
		/// </summary>
		public ValueMerge()
		{
			_valueMergeMode = null;
		}
		/// <summary>Initializes a new instance of ValueMerge using a valueMergeMode for AggregateByCategory method.</summary>
		public ValueMerge(ValueMergeMode valueMergeMode)
		{
			_valueMergeMode = valueMergeMode;
		}

		/// <summary>Initializes a new instance of ValueMerge using a valueMergeType for ValueAggregation method.</summary>
		public ValueMerge(ValueMergeType valueMergeType)
		{
			_valueMergeType = valueMergeType;
		}

		/// <summary>Add a single value sample to be merged.  This consolidates multiple samples without analyzing any DomainMetadata</summary>
		/// <param name="sample">this is a single value sample</param>
		public void AddValue(IValueType sample)
		{
			// Null samples are dropped before any worker exists, so a null never decides the
			// worker kind.
			if(sample != null)
			{
				if(_worker == null)
				{
					_worker = CreateWorkerFromSample(sample, _valueMergeMode, _valueMergeType);
				}
				_worker.AddValue(sample);
			}
		}
		public void Clear()
		{
			// Keeps the chosen worker, so later samples merge the same way without choosing again.
			if(_worker != null)
			{
				_worker.Clear();
			}
		}

		public void Reset()
		{
			// Dropping the worker makes the next non-null AddValue choose a new one, possibly of
			// another kind.
			_worker = null;
		}

		private static ValueMergeWorker CreateWorkerFromSample(IValueType sample, ValueMergeMode? valueMergeMode, ValueMergeType valueMergeType)
		{
			ValueMergeWorker worker = null;
			// IVariableNumber is tested first, so a sample that implements both it and INumber
			// takes the representation-driven path. DefinedTypeValue samples always get a worker
			// that keeps one sample, and any other kind throws NotImplementedException.
			if(sample is IVariableNumber)
			{
				IVariableNumber iVariableNumberSample = (IVariableNumber)sample;
				worker = CreateVariableNumberWorkerFromSample(iVariableNumberSample, valueMergeMode, valueMergeType);
				
			}
			else if(sample is RallaRia.UnitSystem.INumber)
			{
				RallaRia.UnitSystem.BaseNumber iNumberSample = (BaseNumber)sample;
				worker = CreateBaseNumberWorkerFromSample(iNumberSample, valueMergeMode, valueMergeType);
			}
			else if(sample is DefinedTypeValue)
			{
				worker = CreateDefinedTypeValueWorkerFromSample(valueMergeMode, valueMergeType);
			}
			 else if(sample != null)
			{
				throw new NotImplementedException();
			}
			return worker;
		}
		private static ValueMergeWorker CreateDefinedTypeValueWorkerFromSample(ValueMergeMode? valueMergeMode, ValueMergeType valueMergeType)
		{
			ValueMergeWorker worker = new ValueMergeWorkerRandomSample();
			return worker;
		}
		private static ValueMergeWorker CreateVariableNumberWorkerFromSample(IVariableNumber sample, ValueMergeMode? valueMergeMode, ValueMergeType valueMergeType)
		{
			ValueMergeMode mode;
			// An explicit mode wins. Otherwise the sample's representation supplies the mode for
			// the requested merge type.
			if(valueMergeMode.HasValue == false)
			{
				switch(valueMergeType)
				{
					case ValueMergeType.MutuallyExclusiveSamples:
						mode = ((IRepresentationValue)sample).Representation.MutuallyExclusiveSamplesValueMergeMode;
						break;
					case ValueMergeType.AggregateSamples:
						mode = ((IRepresentationValue)sample).Representation.AggregateSamplesValueMergeMode;
						break;
					default:
						throw new ApplicationException("Critical Error: Unknown ValueMergeType!");
				}
			}
			else
			{
				mode = (ValueMergeMode)valueMergeMode;
			}
			return CreateVariableNumberWorkerFromSample(mode);
		}
		private static ValueMergeWorker CreateVariableNumberWorkerFromSample(ValueMergeMode valueMergeMode)
		{
			ValueMergeWorker worker;
			// Any mode not listed here falls back to keeping one sample.
			switch(valueMergeMode)
			{
				case ValueMergeMode.Average:
					worker = new ValueMergeWorkerINumberAverage();
					break;
				case ValueMergeMode.Maximum:
					worker = new ValueMergeWorkerINumberMaximum();
					break;
				case ValueMergeMode.Minimum:
					worker = new ValueMergeWorkerINumberMinimum();
					break;
				case ValueMergeMode.RandomSample:
					worker = new ValueMergeWorkerRandomSample();
					break;
				case ValueMergeMode.Total:
					worker = new ValueMergeWorkerINumberTotal();
					break;
				default:
					worker = new ValueMergeWorkerRandomSample();
					break;
			}
			return worker;
		}
		private static ValueMergeWorker CreateBaseNumberWorkerFromSample(RallaRia.UnitSystem.BaseNumber sample, ValueMergeMode? valueMergeMode, ValueMergeType valueMergeType)
		{
			ValueMergeWorker worker;
			// With an explicit mode, plain numbers use the same INumber workers as variable
			// numbers.
			if(valueMergeMode.HasValue)
			{
				switch(valueMergeMode.Value)
				{
					case ValueMergeMode.Average:
						worker = new ValueMergeWorkerINumberAverage();
						break;
					case ValueMergeMode.Maximum:
						worker = new ValueMergeWorkerINumberMaximum();
						break;
					case ValueMergeMode.Minimum:
						worker = new ValueMergeWorkerINumberMinimum();
						break;
					case ValueMergeMode.RandomSample:
						worker = new ValueMergeWorkerRandomSample();
						break;
					case ValueMergeMode.Total:
						worker = new ValueMergeWorkerINumberTotal();
						break;
					default:
						worker = new ValueMergeWorkerRandomSample();
						break;
				}
			}
			else
			{
				switch(valueMergeType)
				{
					case ValueMergeType.MutuallyExclusiveSamples:
						// For mutually exclusive samples, values whose unit type has a denominator
						// unit type are averaged and all others are summed. Aggregated samples are
						// always summed.
						if(sample.SourceUnitOfMeasure.UnitType.HasDenominatorUnitType)
							worker = new ValueMergeWorkerBaseNumberAverage();
						else
							worker = new ValueMergeWorkerBaseNumberTotal();
						break;
					case ValueMergeType.AggregateSamples:
						worker = new ValueMergeWorkerBaseNumberTotal();
						break;
					default:
						throw new ApplicationException("Critical Error: Unknown ValueMergeType!");
				}
			}
			return worker;
		}
		public IValueType GetResult()
		{
			// Null before any non-null sample has been added, and again after Reset.
			if(_worker != null)
			{
				return _worker.GetResult();
			}
			return null;
		}
		public override string ToString()
		{
			if(_worker != null)
			{
				// If the worker has no result, an empty string is returned; for example, an empty
				// numeric worker after Clear returns null.
				IValueType result = _worker.GetResult();
				return result != null ? result.ToString() : string.Empty;
			}
			return string.Empty;
		}
	}//ValueMerge

}//RallaRia.RepresentationSystem
