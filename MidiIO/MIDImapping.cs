/*
 * Defines bindable, XML-serializable records for a MIDI mapping: an entry that pairs a function
 * type and index with input and feedback byte sequences and an analog range, and an initialisation
 * command that holds raw bytes and a comment. Each record raises PropertyChanged when a scalar
 * setter gets a different value or when one of its byte lists changes, so bound views refresh. The
 * hex-text properties are kept out of XML and rebuild the underlying byte lists, holding back
 * per-byte notifications until the last byte. Unrecognised XML elements are kept so they can be
 * written back.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace MidiIO
{
	[Serializable]
	public class MidiMappingEntry : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		EMidiFunctionType _midiFunctionType;
		[DefaultValue(typeof(EMidiFunctionType), "EMidiFunctionType.Undefined")]
		public EMidiFunctionType MidiFunctionType
		{
			get => _midiFunctionType;
			set
			{
				// Notifies only on a real change, so assigning the current value raises no event.
				if (value != _midiFunctionType)
				{
					_midiFunctionType = value;
					OnPropertyChanged(nameof(MidiFunctionType));
				}
			}
		}

		uint _midiFunctionIndex;
		[DefaultValue(typeof(uint), "0")]
		public uint MidiFunctionIndex
		{
			get => _midiFunctionIndex;
			set
			{
				if (value != _midiFunctionIndex)
				{
					_midiFunctionIndex =  value;
					OnPropertyChanged(nameof(MidiFunctionIndex));
				}
			}
		}

		public BindingList<byte> InputData { get; set; }

		public BindingList<byte> FeedbackData { get; set; }

		byte _analogMinValue = 0;
		[DefaultValue(0)]
		public byte AnalogMinValue
		{
            get => _analogMinValue;
            set
            {
				if (value != _analogMinValue)
                {
					_analogMinValue = value;
					OnPropertyChanged(nameof(AnalogMinValue));
				}
            }
        }
		private byte _analogMaxValue = 127;
		[DefaultValue(127)]
		public byte AnalogMaxValue
		{
			get => _analogMaxValue;
			set
			{
				if (value != _analogMaxValue)
				{
					_analogMaxValue = value;
					OnPropertyChanged(nameof(AnalogMaxValue));
				}
			}
		}

		/// <summary>
		/// Derived from MidiFunctionType on each read; having no setter, XmlSerializer does not
		/// write it.
		/// </summary>
		public bool IsAnalog => MidiMapping.IsAnalog(this.MidiFunctionType);

		[XmlIgnore]
		public string InputDataText
		{
			get => Helpers.ByteArrayToHexText(InputData.ToArray());
			set
			{
				// Events are muted for the Clear and all but the last Add, so a non-empty rebuild
				// reaches listeners as one ItemAdded notification instead of one per byte.
				bool oldRaise = InputData.RaiseListChangedEvents;
				InputData.RaiseListChangedEvents = false;
				InputData.Clear();

				var data = Helpers.HexTextToByteArray(value);

				for (int i = 0; i < data.Length; i++)
				{
					if (i == data.Length - 1)
						InputData.RaiseListChangedEvents = oldRaise;

					InputData.Add(data[i]);
				}
				// Also restores the flag when the hex text held no bytes; then the loop never runs
				// and the Clear goes unreported.
				InputData.RaiseListChangedEvents = oldRaise;
			}
		}
		[XmlIgnore]
		public string FeedbackDataText
		{
			get => Helpers.ByteArrayToHexText(FeedbackData.ToArray());
			set
			{
				bool oldRaise = FeedbackData.RaiseListChangedEvents;
				FeedbackData.RaiseListChangedEvents = false;
				FeedbackData.Clear();

				var data = Helpers.HexTextToByteArray(value);

				for (int i = 0; i < data.Length; i++)
				{
					if (i == data.Length - 1)
						FeedbackData.RaiseListChangedEvents = oldRaise;

					FeedbackData.Add(data[i]);
				}
				FeedbackData.RaiseListChangedEvents = oldRaise;
			}
		}

		/// <summary>
		/// Runtime-only bookkeeping: [NonSerialized] keeps these fields out of binary
		/// serialization, and XmlSerializer skips them because they are internal.
		/// </summary>
		[NonSerialized]
		internal bool hasFeedback = false;
		[NonSerialized]
		internal int kbsListIndex = -1;

		/// <summary>
		/// Collects any XML elements the serializer doesn't recognise, so they are written back
		/// unchanged.
		/// </summary>
		[XmlAnyElement] 
		public System.Xml.XmlElement[] FutureElements;

		/// <summary>
		/// The lists are created here, and their change handlers are attached to these instances.
		/// </summary>
		public MidiMappingEntry()
		{
			this.InputData = new BindingList<byte>();
			this.InputData.ListChanged += this.InputData_ListChanged;
			this.FeedbackData = new BindingList<byte>();
			this.FeedbackData.ListChanged += this.FeedbackData_ListChanged;
		}

		/// <summary>
		/// Any change to the list is reported as a change of the InputData property itself.
		/// </summary>
		private void InputData_ListChanged(object sender, ListChangedEventArgs e)
		{
			this.OnPropertyChanged(nameof(InputData));
		}
		private void FeedbackData_ListChanged(object sender, ListChangedEventArgs e)
		{
			this.OnPropertyChanged(nameof(FeedbackData));
		}


	}

	[Serializable]
	public class MidiMappingInitialisationCommand : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// A public field, so XmlSerializer writes it just like a property.
		/// </summary>
		public BindingList<byte> InitData;

		[XmlAnyElement]
		public System.Xml.XmlElement[] FutureElements;

		[XmlIgnore]
		public string InitDataText
		{
			get => Helpers.ByteArrayToHexText(InitData.ToArray());
			set
			{
				bool oldRaise = InitData.RaiseListChangedEvents;
				InitData.RaiseListChangedEvents = false;
				InitData.Clear();

				var data = Helpers.HexTextToByteArray(value);
				for (int i = 0; i < data.Length; i++)
				{
					if (i == data.Length - 1)
						InitData.RaiseListChangedEvents = oldRaise;
					InitData.Add(data[i]);
				}
				InitData.RaiseListChangedEvents = oldRaise;
			}
		}
		string _comment = string.Empty;
		public string Comment
		{
			get => _comment; 
			set
			{
				if (value != _comment)
				{
					_comment = value;
					this.OnPropertyChanged(nameof(Comment));
				}
			}
		}
		public MidiMappingInitialisationCommand()
		{

			this.InitData = new BindingList<byte>();
			this.InitData.ListChanged += this.InitData_ListChanged;
		}

		private void InitData_ListChanged(object sender, ListChangedEventArgs e)
		{
			// The change kind is appended to the name, e.g. an added byte reports
			// "InitData.ItemAdded", so a listener that matches exactly "InitData" won't see it.
			this.OnPropertyChanged(nameof(InitData) + "." + e.ListChangedType.ToString());
		}
	}
}
