using System;

namespace TelteTro
{
	/// <summary>
	/// Ramps a value to a setpoint over a time
	/// </summary>
	[Serializable]
	public class iuRamp_Double
	{
		/// <summary>
		/// DoRamp refuses to run until one of the SetParameters overloads has set this.
		/// </summary>
		private bool _parametersSet;
		private bool _hold;
		private double _value;
		private double _setpoint;
		private double _rampUp;
		private double _rampDown;
		private Mode _rampMode;
		private double _userDouble;

		public enum Mode
		{
			NormalRamp,
			AmountRamp
		}

		/// <summary>
		/// Speed of the ramp up
		/// </summary>
		public double RampUp
		{
			get { return _rampUp; }
		}

		/// <summary>
		/// Speed of the ramp down
		/// </summary>
		public double RampDown
		{
			get { return _rampDown; }
		}

		/// <summary>
		/// Needed when ramp should be clone
		/// </summary>
		/// <param name="dummy">Needed to init everything</param>
		private iuRamp_Double(bool dummy)
		{ }

		/// <summary>
		/// Constructor
		/// </summary>
		public iuRamp_Double()
		{
			// We must call SetParameters() first
			_parametersSet = false;
		}

		/// <summary>
		/// Clone this ramp
		/// </summary>
		/// <returns>Returns an exact copy of this iuRamp_Double</returns>
		public iuRamp_Double Clone()
		{
			iuRamp_Double Clone = new iuRamp_Double(false);

			Clone._parametersSet = this._parametersSet;
			Clone._hold = this._hold;
			Clone._value = this._value;
			Clone._setpoint = this._setpoint;
			Clone._userDouble = this._userDouble;
			Clone._rampUp = this._rampUp;
			Clone._rampDown = this._rampDown;
			Clone._rampMode = this._rampMode;

			return Clone;
		}

		/// <summary>
		/// Change actual ramp mode
		/// </summary>
		public Mode RampMode
		{
			get { return _rampMode; }
			set { _rampMode = value; }
		}

		/// <summary>
		/// Hold the ramp at its current value
		/// </summary>
		public bool Hold
		{
			get { return _hold; }
			set { _hold = value; }
		}

		/// <summary>
		/// Get actual value
		/// </summary>
		public double Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Setpoint which should be reached with new speed
		/// </summary>
		public double Setpoint
		{
			get { return _setpoint; }
			set { _setpoint = value; }
		}

		/// <summary>
		/// Ramp is running
		/// </summary>
		public bool isRampRunning
		{
			// True until the value has reached the setpoint; exact double comparison, which
			// DoRamp makes reachable by snapping to the setpoint.
			get { return _value != _setpoint; }
		}

		/// <summary>
		/// User double (internally not used) 
		/// </summary>
		public double UserDouble
		{
			get { return _userDouble; }
			set { _userDouble = value; }
		}

		/// <summary>
		/// Calculate up/down speed based on call cycle time and time needed to reach reference
		/// </summary>
		/// <param name="TimeUp">Needed time to go up to ReferenceValue</param>
		/// <param name="TimeDown">Needed time to go down to 0</param>
		/// <param name="ReferenceValue">Reference value</param>
		/// <param name="rampMode">How to ramp, also for negative setpoints</param>
		public bool SetParameters(TimeSpan TimeUp, TimeSpan TimeDown, double ReferenceValue, Mode rampMode)
		{
			// Check range
			if (TimeUp.TotalSeconds < 0.0d)
				throw new ArgumentOutOfRangeException("TimeUp", "Value must be >= 0");
			if (TimeDown.TotalSeconds < 0.0d)
				throw new ArgumentOutOfRangeException("TimeDown", "Value must be >= 0");
			if (ReferenceValue < 0.0d)
				throw new ArgumentOutOfRangeException("ReferenceValue", "Value must be >= 0");

			double rampUpSpeed = 0.0d;
			double rampDownSpeed = 0.0d;

			// A time of zero leaves the speed at 0, which DoRamp treats as an immediate jump to
			// the setpoint rather than no movement.
			if (TimeUp.TotalSeconds > 0.0d)
			{
				// Distance (ReferenceValue) / dTime (TimeUp in seconds)
				rampUpSpeed = ReferenceValue / TimeUp.TotalSeconds;
			}

			if (TimeDown.TotalSeconds > 0.0d)
			{
				// Distance (ReferenceValue) / dTime (TimeDown in seconds)
				rampDownSpeed = ReferenceValue / TimeDown.TotalSeconds;
			}

			// Set new ramp paramaters
			return SetParameters(rampUpSpeed, rampDownSpeed, rampMode);
		}

		/// <summary>
		/// Calculate up/down speed based on call cycle time and time needed to reach reference
		/// </summary>
		/// <param name="TimeUp_s">Needed time to go up to ReferenceValue given in seconds</param>
		/// <param name="TimeDown_s">Needed time to go down to 0 given in seconds</param>
		/// <param name="ReferenceValue">Reference value</param>
		/// <param name="rampMode">How to ramp, also for negative setpoints</param>
		public bool SetParameters(double TimeUp_s, double TimeDown_s, double ReferenceValue, Mode rampMode)
		{
			// Check range
			if (TimeUp_s < 0.0d)
				throw new ArgumentOutOfRangeException("TimeUp_s", "Value must be >= 0");
			if (TimeDown_s < 0.0d)
				throw new ArgumentOutOfRangeException("TimeDown_s", "Value must be >= 0");
			if (ReferenceValue < 0.0d)
				throw new ArgumentOutOfRangeException("ReferenceValue", "Value must be >= 0");

			double rampUpSpeed = 0.0d;
			double rampDownSpeed = 0.0d;

			// A time of zero leaves the speed at 0, which DoRamp treats as an immediate jump to
			// the setpoint.
			if (TimeUp_s > 0.0d)
			{
				// Distance (ReferenceValue) / dTime (TimeUp_s)
				rampUpSpeed = ReferenceValue / TimeUp_s;
			}

			if (TimeDown_s > 0.0d)
			{
				// Distance (ReferenceValue) / dTime (TimeDown_s)
				rampDownSpeed = ReferenceValue / TimeDown_s;
			}

			// Set new ramp paramaters
			return SetParameters(rampUpSpeed, rampDownSpeed, rampMode);
		}

		/// <summary>
		/// Set ramp up/down speed
		/// </summary>
		/// <param name="SpeedUp">Up speed per call cycle time</param>
		/// <param name="SpeedDown">Down speed per call cycle time</param>
		/// <param name="rampMode">How to ramp, also for negative setpoints</param>
		public bool SetParameters(double SpeedUp, double SpeedDown, Mode rampMode)
		{
			// Only >= 0 allowed
			if (SpeedUp < 0.0d)
				throw new ArgumentOutOfRangeException("SpeedUp", "Value must be >= 0");
			if (SpeedDown < 0.0d)
				throw new ArgumentOutOfRangeException("SpeedDown", "Value must be >= 0");

			// Parameters haven't changed, return fast
			if (_rampUp == SpeedUp && _rampDown == SpeedDown && _parametersSet == true && RampMode == rampMode)
				return false;

			// Save new values
			_rampUp = SpeedUp;
			_rampDown = SpeedDown;
			_parametersSet = true;

			// Change ramp mode
			RampMode = rampMode;

			return true;
		}

		/// <summary>
		/// Use this method when you need to ramp the current _setpoint value
		/// </summary>
		/// <param name="CallCycle_s">Time from last call to this method - Used to calculate next value</param>
		/// <returns>Returns actual value (CallCycle * rampUp/rampDown added to current Value)</returns>
		public double DoRamp(double CallCycle_s)
		{
			// Ramp is holded, return value immediately
			if (_hold)
				return _value;

			// Check if right parameters are set
			if (_parametersSet == false)
				throw new Exception("Before call DoRamp(), parameters must be set. Use SetParameters() first!");

			// Calculate new speed depending on call cycle
			bool setpointReachedInNextStep = false;
			// Step size for this call: 5 per second with a 0.1 s cycle moves 0.5 per call.
			double newRampUp = (_rampUp * CallCycle_s);
			double newRampDown = (_rampDown * CallCycle_s);

			// Variable to calculate new value
			double delta = 0.0d;

			// Difference between current value and new setpoint
			double setpointDifference = _setpoint - _value;

			// NormalRamp uses the up rate for rising values and the down rate for falling values
			// regardless of sign.
			if ((int)_rampMode == (int)Mode.NormalRamp)
			{
				if (setpointDifference > 0.0)
				{
					// Setpoint greater than current _value, increment _value
					delta = newRampUp;

					// Check if it will be reached in next step
					setpointReachedInNextStep = (setpointDifference < delta) || (delta == 0.0d);
				}
				else if (setpointDifference < 0.0)
				{
					// Setpoint lower than current _value, decrement _value
					delta = -newRampDown;

					setpointReachedInNextStep = (setpointDifference > delta) || (delta == 0.0d);
				}
			}
			else if (_rampMode == Mode.AmountRamp)
			{
				// _value >= 0 (when _value = 0 then execute ramping at positive _value calculation)
				if (_value >= 0)
				{
					if (setpointDifference > 0.0)
					{
						// Setpoint greater than current _value, increment _value
						delta = +newRampUp;

						// Check if it will be reached in next step
						setpointReachedInNextStep = (setpointDifference < delta) || (delta == 0.0d);
					}
					else if (setpointDifference < 0.0)
					{
						// Setpoint lower than current _value, decrement _value
						delta = -newRampDown;

						setpointReachedInNextStep = (setpointDifference > delta) || (delta == 0.0d);
					}
				}
				else
				{
					// Below zero a rising value moves towards 0, so the down rate applies here and
					// the up rate for falling.
					if (setpointDifference > 0.0)
					{
						// Setpoint greater than current _value, increment _value
						delta = +newRampDown;

						// Check if it will be reached in next step
						setpointReachedInNextStep = (setpointDifference < delta) || (delta == 0.0d);
					}
					else if (setpointDifference < 0.0)
					{
						// Setpoint lower than current _value, decrement _value
						delta = -newRampUp;

						setpointReachedInNextStep = (setpointDifference > delta) || (delta == 0.0d);
					}
				}
			}
			else
			{
				// Reached only if a value outside the enum was cast into RampMode.
				throw new ArgumentOutOfRangeException("RampMode", "Value must be Mode.NormalRamp or Mode.AmountRamp");
			}

			// Setpoint will be reached in next step
			if (setpointReachedInNextStep == true)
			{
				// If setpoint reached, prevent setpoint overshoot after adding delta
				_value = _setpoint;
			}
			else
			{
				// Save last value for next call
				_value = _value + delta;
			}

			// Always return actual value
			return _value;
		}

		/// <summary>
		/// Use this method when you need to ramp a new setpoint and pass it directly as a parameter
		/// </summary>
		/// <param name="CallCycle_s">Time from last call to this method - Used to calculate next value</param>
		/// <returns>Returns actual value (CallCycle * rampUp/rampDown added to current Value)</returns>
		public double DoRamp(double newSetpoint, double CallCycle_s)
		{
			// Save new setpoint
			_setpoint = newSetpoint;

			// Call DoRamp() method
			return DoRamp(CallCycle_s);
		}

		/// <summary>
		/// Use this method when you need to ramp a new setpoint and pass it directly as a parameter
		/// </summary>
		/// <param name="CallCycle">Time from last call to this method - Used to calculate next value</param>
		/// <returns>Returns actual value (CallCycle * rampUp/rampDown added to current Value)</returns>
		public double DoRamp(double newSetpoint, TimeSpan CallCycle)
		{
			// Call DoRamp() method
			return DoRamp(newSetpoint, CallCycle.TotalSeconds);
		}
	}
}
