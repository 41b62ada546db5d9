using System;

namespace TelteTro
{
		/// <summary>
		/// Moving average filter
		/// </summary>
		[Serializable]
		public class iuFilterMW_Float
		{
				/// <summary>
				/// Running total of the ring buffer, kept in double so repeated add/subtract of
				/// float samples drifts less than a float sum would; the output is always _sum /
				/// _filterSize.
				/// </summary>
				private double _sum;
				private float[] _value;
				private float _lastFilteredValue;
				private int _filterSize;
				/// <summary>
				/// Index of the slot the next sample overwrites, i.e. the oldest sample; stays in
				/// 0..._filterSize-1.
				/// </summary>
				private int _filterPosition;

				/// <summary>
				/// Length of filter array
				/// </summary>
				public int FilterSize
				{
						get
						{
								return _filterSize;
						}
						set
						{
								if (value <= 0)
										throw new ArgumentOutOfRangeException("FilterSize", "Value must be > 0");
								// Only when new filter size really has changed
								if (value != _filterSize)
								{
										// The size must be stored before InitFilter, which
										// allocates the array from _filterSize; changing size
										// discards all history and refills with the last output.
										_filterSize = value;
										// Reinit filter with last filtered value
										InitFilter(_lastFilteredValue);
								}
						}
				}

				/// <summary>
				/// Needed when filter should be clone
				/// </summary>
				private iuFilterMW_Float()
				{
				}

				/// <summary>
				/// Constructor with filter size parameter
				/// </summary>
				/// <param name="filterSize">Length of filter array</param>
				public iuFilterMW_Float(int filterSize)
				{
						// Init FilterSize just for safety
						_filterSize = -1;
						// Init with 0.0 as a default value
						_lastFilteredValue = 0.0f;
						// Use FilterSize property setter to set filter size
						FilterSize = filterSize;
				}

				/// <summary>
				/// Constructor with filter size and init value parameter
				/// </summary>
				/// <param name="filterSize">Length of filter array</param>
				/// <param name="initValue">Init filter array with this value</param>
				public iuFilterMW_Float(int filterSize, float initValue)
				{
						// Init FilterSize just for safety
						_filterSize = -1;
						// Init with given value
						_lastFilteredValue = initValue;
						// Use FilterSize property setter to set filter size
						FilterSize = filterSize;
				}

				/// <summary>
				/// Clone this iuFilterMW_Float
				/// </summary>
				/// <returns>Returns an exact copy of this iuFilterMW_Float</returns>
				public iuFilterMW_Float Clone()
				{
						// Uses the private constructor so FilterSize is not run, which would
						// reallocate and refill the array.
						iuFilterMW_Float Clone = new iuFilterMW_Float();
						Clone._sum = this._sum;
						// The array is copied element by element so the clone and the source never
						// share sample storage.
						Clone._value = new float[this._value.Length];
						this._value.CopyTo(Clone._value, 0);
						Clone._lastFilteredValue = this._lastFilteredValue;
						Clone._filterSize = this._filterSize;
						Clone._filterPosition = this._filterPosition;

						return Clone;
				}

				/// <summary>
				/// This method initialize or reinitialize the filter array
				/// </summary>
				/// <param name="initValue">Used to initialize the filter array</param>
				public void InitFilter(float initValue)
				{
						// Set active filter position to index 0
						_filterPosition = 0;

						// Reinit filter array needed for FilterSize change, next sample is index 0
						_value = null;
						// With 4 slots and init value 2.5, the array holds {2.5, 2.5, 2.5, 2.5},
						// _sum is 10.0 and the first DoFilter already averages over 4 values.
						_value = new float[_filterSize];

						// Save filter init value
						_lastFilteredValue = initValue;

						// Do filter calculation with init values outside of loop
						_sum = 0.0d;

						for (int i = 0; i < _filterSize; i++)
						{
								// Fill up the array with init value
								_value[i] = initValue;

								// Sum up all values
								_sum += initValue;
						}
				}

				/// <summary>
				/// Calculate one filter step
				/// </summary>
				/// <param name="input">Current input sample value</param>
				/// <returns>Return filtered value</returns>
				public float DoFilter(float input)
				{
						// Remove sample value of previous cycle
						_sum -= _value[_filterPosition];

						// Save current sample to the filter array
						_value[_filterPosition] = input;

						// Add current sample to sum
						_sum += _value[_filterPosition];

						// Move to next filter position
						_filterPosition++;

						// Stay in bounds with array
						if (_filterPosition >= _filterSize)
								_filterPosition = 0;

						// Save last filtered value
						_lastFilteredValue = (float)((_sum) / (double)(_filterSize));

						// return filtered value		
						return _lastFilteredValue;
				}

				/// <summary>
				/// Get the minimum value of current filter array
				/// </summary>
				public float MinValue
				{
						get
						{
								float minVal = _value[0];
								// Reads the whole array including init values not yet overwritten,
								// so right after InitFilter this returns the init value.
								for (int i = 1; i < _filterSize; i++)
								{
										if (_value[i] < minVal)
												minVal = _value[i];
								}
								return minVal;
						}
				}

				/// <summary>
				/// Get the maximum of current filter array
				/// </summary>
				public float MaxValue
				{
						get
						{
								float maxVal = _value[0];
								for (int i = 1; i < _filterSize; i++)
								{
										if (_value[i] > maxVal)
												maxVal = _value[i];
								}
								return maxVal;
						}
				}

				#region advanced stuff for this moving average filter implementation

				/// <summary>
				/// Serve access to the internal filter array for advanced user experts
				/// </summary>
				/// <returns>Returns the internal filter array of type "Single" (1d array)</returns>
				public float[] GetFilterArray()
				{
						// Returns the live array, not a copy; writing to it changes samples
						// without updating _sum, so later averages no longer match the array
						// contents.
						return _value;
				}

				/// <summary>
				/// Because of dynamically filter arrays, users always need to know where is his newest filter array value
				/// </summary>
				public Int32 GetNewestValueFilterIndex()
				{
						// Position 0 means the last write went to the final slot, so the newest
						// sample wraps to FilterSize - 1.
						if (_filterPosition == 0)
								return (Int32)(FilterSize - 1);

						return (Int32)(_filterPosition - 1);
				}

				/// <summary>
				/// Get a historical value out of Filter Array. delta is an offset from the newest value in Filter Array
				/// </summary>
				/// <param name="delta">Offset from newest value (0 = newest, 1 = one cycle older than newest</param>
				/// <returns>Currently saved value</returns>
				public float GetHistoricalValue(Int32 delta)
				{
						if (delta < 0 || delta >= FilterSize)
								throw new ArgumentOutOfRangeException("delta", "Value must be 0...<FilterSize - 1>");

						// With FilterSize 5, newest index 1 and delta 3, this gives -2, which
						// wraps to index 3.
						Int32 GetAtIndex = GetNewestValueFilterIndex() - delta;

						if (GetAtIndex < 0)
								GetAtIndex = FilterSize + GetAtIndex;

						return _value[GetAtIndex];
				}
				#endregion
		}
}
