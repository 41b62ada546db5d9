using System;
using System.Collections.Generic;

namespace TelteTro
{
	/// <summary>
	/// Implementation of a Median filter
	/// </summary>
	[Serializable]
	public class iuFilterMedian_Double
	{
		/// <summary>
		/// Old values from filter plus newest one
		/// </summary>
		private List<double> values = new List<double>();

		/// <summary>
		/// Copy of sorted old filter values. Sort according the newest value is very expensive (performance) when using filter size higher than > 21 (mostly)
		/// </summary>
		private List<double> sortedValues = new List<double>();

		/// <summary>
		/// Median of the current window; also the refill value when FilterSize changes.
		/// </summary>
		private double _lastFilteredValue;
		private int _filterSize;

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
					// Set new value
					_filterSize = value;
					
					// Reinit filter with last filtered value
					InitFilter(_lastFilteredValue);
				}
			}
		}

		/// <summary>
		/// Needed when filter should be clone
		/// </summary>
		private iuFilterMedian_Double()
		{
		}

		/// <summary>
		/// First constructor with only one parameter, init values with 0.0d
		/// </summary>
		/// <param name="filterSize">Length of filter</param>
		public iuFilterMedian_Double(int filterSize)
		{
			// Init FilterSize just for safety
			_filterSize = -1;

			// Init with 0.0 as a default value
			_lastFilteredValue = 0.0d;

			// Use FilterSize property setter to set filter size
			FilterSize = filterSize;
		}

		/// <summary>
		/// Second constructor with user defined init value
		/// </summary>
		/// <param name="filterSize">Length of filter</param>
		/// <param name="initValue">Init filter values with this value</param>
		public iuFilterMedian_Double(int filterSize, double initValue)
		{
			// Init FilterSize just for safety
			_filterSize = -1;

			// Init with given value
			_lastFilteredValue = initValue;

			// Use FilterSize property setter to set filter size
			FilterSize = filterSize;
		}

		/// <summary>
		/// Clone this iuFilterMedian_Double
		/// </summary>
		/// <returns>Returns an exact copy of this iuFilterMedian_Double</returns>
		public iuFilterMedian_Double Clone()
		{
			// Private constructor avoids the FilterSize setter, so the copied lists are not
			// replaced by a fresh fill.
			iuFilterMedian_Double Clone = new iuFilterMedian_Double();

			Clone._lastFilteredValue = this._lastFilteredValue;
			Clone._filterSize = this._filterSize;

			// .ToArray() generates a copy!
			Clone.values.AddRange(this.values.ToArray());
			// sortedValues is rebuilt on every DoFilter, so copying it only matters for reads
			// before the next step.
			Clone.sortedValues.AddRange(this.sortedValues.ToArray());

			return Clone;
		}

		/// <summary>
		/// This method initialize or reinitialize the filter and sets filter output to same as init value
		/// </summary>
		/// <param name="initValue">Used to initialize the filter array</param>
		public void InitFilter(double initValue)
		{
			// Fill filter list with init values
			values.Clear();

			// Filter position doesn't matter
			for (int i = 0; i < _filterSize; i++)
			{
				// Every entry is the same value, so order within the window does not matter until
				// real samples replace them.
				values.Add(initValue);
			}

			_lastFilteredValue = initValue;
		}

		/// <summary>
		/// Calculate one filter step
		/// </summary>
		/// <param name="input">Current input sample value</param>
		/// <returns>Return filtered value</returns>
		public double DoFilter(double input)
		{
			// Insert new value at the end of the List<double>
			values.Add(input);

			// Keep the number of values in List<double> according to filterSize
			while (values.Count > _filterSize)
			{
				// Remove first value from list
				values.RemoveAt(0);
			}

			// Clear/assign sorted value list to original values list
			sortedValues.Clear();
			// Sorts a copy so values keeps arrival order, which the oldest-first removal depends
			// on.
			sortedValues.AddRange(values.ToArray());

			// Sort the assigned values in first place. No need anymore for searching the sorted index
			sortedValues.Sort();

			// Save last filtered value
			_lastFilteredValue = sortedValues[sortedValues.Count / 2];

			// return filtered value	
			return _lastFilteredValue;
		}
	}

}
