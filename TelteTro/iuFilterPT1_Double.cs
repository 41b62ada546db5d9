using System;

namespace TelteTro
{
	/// <summary>
	/// PT1 filter, also known as EMA filter, first order low pass filter
	/// </summary>
	[Serializable]
	public class iuFilterPT1_Double
	{
		/// <summary>
		/// Holds FilterSize times the current output; each step removes one average-sized share
		/// instead of a stored sample, which makes this an exponential filter with weight
		/// 1/FilterSize for the new input.
		/// </summary>
		private double _sum;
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
					// Stored before InitFilter because the sum is rebuilt as initValue *
					// _filterSize, so the output stays continuous across a size change.
					_filterSize = value;

					// Reinit filter with last filtered value
					InitFilter(_lastFilteredValue);
				}
			}
		}

		/// <summary>
		/// Needed when filter should be clone
		/// </summary>
		private iuFilterPT1_Double()
		{
		}

		/// <summary>
		/// Constructor with filter size parameter
		/// </summary>
		/// <param name="filterSize">Length of filter array</param>
		public iuFilterPT1_Double(int filterSize)
		{
			// Init FilterSize just for safety
			_filterSize = -1;

			// Init with 0.0 as a default value
			_lastFilteredValue = 0.0d;

			// Use FilterSize property setter to set filter size
			FilterSize = filterSize;
		}

		/// <summary>
		/// Constructor with filter size and init value parameter
		/// </summary>
		/// <param name="filterSize">Length of filter array</param>
		/// <param name="initValue">Init filter array with this value</param>
		public iuFilterPT1_Double(int filterSize, double initValue)
		{
			// Init FilterSize just for safety
			_filterSize = -1;

			// Init with given value
			_lastFilteredValue = initValue;

			// Use FilterSize property setter to set filter size
			FilterSize = filterSize;
		}

		/// <summary>
		/// Clone this filter
		/// </summary>
		/// <returns>Returns an exact copy of this iuFilterPT1_Double</returns>
		public iuFilterPT1_Double Clone()
		{
			// Private constructor skips the FilterSize setter, so copied state is not reset by
			// InitFilter.
			iuFilterPT1_Double Clone = new iuFilterPT1_Double();

			Clone._sum = this._sum;
			Clone._lastFilteredValue = this._lastFilteredValue;
			Clone._filterSize = this._filterSize;

			return Clone;
		}

		/// <summary>
		/// This method initialize or reinitialize the filter
		/// </summary>
		/// <param name="initValue">Init filter array with this value</param>
		public void InitFilter(double initValue)
		{
			// Do filter calculation with init values outside of loop
			_sum = initValue * (double)_filterSize;

			// Save filter init value
			_lastFilteredValue = initValue;
		}

		/// <summary>
		/// Calculate a filter step (one cycle)
		/// </summary>
		/// <param name="input">Current input sample value</param>
		/// <returns>Return filtered value</returns>
		public double DoFilter(double input)
		{
			// Remove sample value of previous cycle
			_sum -= _sum / _filterSize;

			// Add current sample to sum
			_sum += input;

			// Save last filtered value
			_lastFilteredValue = (double)(_sum / (double)_filterSize);

			// return filtered value	
			return _lastFilteredValue;
		}
	}
}
