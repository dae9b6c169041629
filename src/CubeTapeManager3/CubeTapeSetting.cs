/*
 * Models one controller setting whose value is kept as text, with its type code, access flags and
 * limits packed into an Attribute value and its range set up at construction. set_limits fixes
 * byte length, limits and default per type. The stored string is the hub: SetValue normalises
 * input, the typed getters parse it, add_value encodes it into a WriteSetting packet and
 * DecodeReadSettingResponse rebuilds it from a ReadSettingResponse. The same text moves to and
 * from WinForms controls: ConfigureControl sets a control up once, then UpdateUIControl and
 * UpdateFromUIControl copy the value each way. The key RTC is special-cased to hold a date as six
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace CubeTapeManager3
{
	/// <summary>
	/// Serialised under the contract name Setting; through IExtensibleDataObject, members this type
	/// does not know are kept and written back on a read-then-write round trip.
	/// </summary>
	[DataContract(Name = "Setting")]
	public class CubeTapeSetting : IExtensibleDataObject
	{
		[DataMember]
		public int ID { get; set; }
		[DataMember]
		public string Key { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public Attribute Attrib { get; set; }
		/// <summary>
		/// Size in bytes of the value on the wire: 1, 2 or 4 from the type code, replaced by the
		/// len given at construction when that is positive.
		/// </summary>
		[DataMember]
		public byte Length;
		/// <summary>
		/// Lower and upper bounds that GetIntValue clamps to and that ConfigureControl copies to a
		/// NumericUpDown; the upper bound is unsigned, so its "not given" marker is
		/// UInt32.MaxValue.
		/// </summary>
		[DataMember]
		public int MinimumValue;
		[DataMember]
		public uint MaximumValue;
		[DataMember]
		public int DefaultValue;

		/// <summary>
		/// The setting's only value storage, serialised even though private: decimal numbers for
		/// numeric types, space-separated hex pairs for Array, six space-separated numbers for RTC.
		/// </summary>
		[DataMember]
		string _value_string;
		/// <summary>
		/// Entries written as name:value for list settings; GetDisplayValue picks an entry by
		/// 1-based position, while list and combo boxes store the number after the colon.
		/// </summary>
		[DataMember]
		public string[] ValidValuesList { get; set; }
        /// <summary>
        /// Per-object override that lets IsWritable ignore the Protected flag; serialised through
        /// the IgnoreProtection property.
        /// </summary>
        bool _IgnoreProtection;

        #region IExtensibleDataObject Members
        private ExtensionDataObject extensionDataObjectValue;
        /// <summary>
        /// Not data members: the text of the last received packet and the last decode error, both
        /// set by DecodeResponse.
        /// </summary>
        public string Response { get; set; }
        public string Error { get; set; }

        /// <summary>
        /// Text for display: a formatted date for RTC, the name part of the entry at position
        /// value-1 for list settings, otherwise the raw stored text. Example: list
        /// {"Low:1","High:2"} with stored value 2 gives "High".
        /// </summary>
        public string GetDisplayValue()
        {
            // list the valid items
            if ( Key == "RTC" )
                return  GetRTCStringValue();

            if ( (Attrib & Attribute.List) != 0 )
            {
                int val = GetIntValue();
                string[] items = ValidValuesList[val-1].Split(new char[] { ':' });
                Trace.Assert(items.Length == 2);
                return items[0];
            }

            return _value_string;
        }

        public string GetStringValue()
        {
            return _value_string;
        }

        /// <summary>
        /// Rebuilds a DateTime from the stored numbers in year, month, day, hour, minute, second
        /// order and formats it, e.g. "24 3 15 14 30 5" gives "15 Mar 24 2:30:05 PM". Empty storage
        /// gives null; any parse or range error falls back to the current local time.
        /// </summary>
        public string GetRTCStringValue()
        {
            Trace.Assert(Key == "RTC");
            if ( string.IsNullOrEmpty(_value_string) )
                return null;
            string[] values = _value_string.Split(new char[] { ' ' });
            int[] intValues = new int[6];int i = 0;
            DateTime t;

            // catch parsing errors & force a time to be set
            try
            {
                // A value with more than six space-separated fields overflows intValues, and a
                // non-numeric field throws from int.Parse; both end in the catch below.
                foreach ( string s in values )
                {
                    intValues[i++] = int.Parse(s);
                }

                t = new DateTime( intValues[0], intValues[1], intValues[2], intValues[3], intValues[4], intValues[5] );
            }
            catch ( Exception e )
            {
                Trace.WriteLine(string.Format("Convert RTC:{0} Failed. Exception:{1}", _value_string, e.Message));
                t = DateTime.Now;
            }

            return t.ToString("dd MMM yy h:mm:ss tt");
        }

		/// <summary>
		/// Parses the stored text and clamps it into MinimumValue..MaximumValue, logging when it
		/// had to. The int-to-uint comparisons are done as long, so negatives compare correctly:
		/// SINT8 limits -128..127 with "-200" give -128. Non-numeric text, or several
		/// space-separated values, makes int.Parse throw.
		/// </summary>
		public int GetIntValue()
		{
			int val;
			Attribute a_type = (Attrib & Attribute.TypeMask );
			Trace.Assert((int)a_type >= (int)Attribute.INT8 && (int)a_type <= (int)Attribute.INT32 );

			val = int.Parse( _value_string );
			if ( ( val < MinimumValue) || (val > MaximumValue) )
			{
				Trace.WriteLine(string.Format("Setting:'{0}' Val:{1} out of range {2}-{3}", Description, val, MinimumValue, MaximumValue));
			}
			if ( val > MaximumValue )
				val = (int)MaximumValue;
			if ( val < MinimumValue )
				val = MinimumValue;

			return val;
		}

		/// <summary>
		/// Any non-zero number reads as true; the stored text must parse as a single int.
		/// </summary>
		public bool GetBoolValue()
		{
			Trace.Assert((Attrib & Attribute.TypeMask) == Attribute.BOOL);
			return int.Parse(_value_string) != 0;
		}

		/// <summary>
		/// Single entry point for value changes: RTC text goes through date parsing, and anything
		/// else is stored with NULs, blanks and line breaks trimmed from both ends, so padding
		/// added before this call does not stay in storage.
		/// </summary>
		public void SetValue(string value)
		{
			if ( Key == "RTC" )
			{
				SetRTCValue(value);
				return;
			}
			_value_string = value.Trim(new char[] { '\0', ' ', '\r', '\n' });
		}
		/// <summary>
		/// Accepts the display form or a compact yyyyMMddHHmmss stamp and stores either as
		/// year-2000, month, day, hour, minute, second; e.g. "20240315143005" becomes "24 3 15 14
		/// 30 5". Text matching neither format is kept, trimmed, as given.
		/// </summary>
		public void SetRTCValue(string value)
		{
			Trace.Assert( Key == "RTC" );
			DateTime t;
			if ( DateTime.TryParseExact( value, "dd MMM yy h:mm:ss tt", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out t ) )
			{
				_value_string = string.Format( "{0} {1} {2} {3} {4} {5}", t.Year - 2000, t.Month, t.Day, t.Hour, t.Minute, t.Second );
				return;
			}
			else if ( DateTime.TryParseExact( value, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out t ) )
			{
                _value_string = string.Format("{0} {1} {2} {3} {4} {5}", t.Year - 2000, t.Month, t.Day, t.Hour, t.Minute, t.Second);
				return;
			}
			_value_string = value.Trim( new char[] {'\0', ' ', '\r', '\n'});
		}
		public void SetValue(int value)
		{
			SetValue(value.ToString());
		}
		/// <summary>
		/// "F3" keeps three decimals, so 1.5 is stored as "1.500" with the current culture's
		/// decimal separator.
		/// </summary>
		public void SetValue(decimal value)
		{
			SetValue(value.ToString("F3"));
		}
		public void SetValue(bool value)
		{
			this.SetValue(value ? "1":"0");
		}
		/// <summary>
		/// Sets or clears only the Protected bit, leaving the type code and access bits unchanged.
		/// </summary>
		public bool IsProtected
		{
			get
			{
				return (Attrib & Attribute.Protected ) == Attribute.Protected;
			}
			set
			{
				if ( value )
					Attrib |= Attribute.Protected;
				else
					Attrib &= ~Attribute.Protected;

			}
		}
        [DataMember]
        public bool IgnoreProtection
        {
            get { return _IgnoreProtection; }
            set { _IgnoreProtection = value; }
        }
		/// <summary>
		/// Protection blocks writing unless it is overridden per object through IgnoreProtection or
		/// per call through the argument; once not blocked, the Writeable bit decides.
		/// </summary>
		public bool IsWritable( bool ignore_protection = false )
		{
			if ( IsProtected && !IgnoreProtection && !ignore_protection )
				return false;
			return (Attrib & Attribute.Writeable) == Attribute.Writeable;
		}
		public bool IsReadable()
		{
			return (Attrib & Attribute.Readable) == Attribute.Readable;
		}

		/// <summary>
		/// The low four bits (TypeMask) hold a type code, not independent flags, so type codes must
		/// be compared after masking with TypeMask; List, Writeable, Readable and Protected above
		/// them are true flags.
		/// </summary>
		[Flags]
		public enum Attribute : int
		{
			None = 0x00,
			BOOL = 0x01,
			INT8 = 0x02,
			SINT8 = 0x03,
			INT16 = 0x04,
			INT32 = 0x05,
			FLOAT32 = 0x06,
			String = 0x07,
			Array = 0x08, 
			Custom = 0x0E,
			TypeMask = 0x0f,
			List = 0x20,
			Readable = 0x80,
			Writeable = 0x40,
			ReadWrite = (Readable | Writeable),
			Protected = 0x0100,	
		};
		/// <summary>
		/// Base constructor: stores identity and attributes and applies set_limits with no explicit
		/// limits, then resets the value to empty text for types passing the Array or String bit
		/// test and to 0 for others, replacing the default set_limits stored.
		/// </summary>
		public CubeTapeSetting( int id, string key, string description = "", Attribute attrib = Attribute.INT8, int length = -1 )
		{
			ID = id;
			Key = key;
			Description = description;
			Attrib = attrib;
			set_limits(attrib, length);

			if ( (attrib & Attribute.Array) == Attribute.Array || ( ( attrib & Attribute.String ) == Attribute.String ) )
			{
				SetValue("");
			}
			else
			{
				SetValue(0);
			}
		}

		/// <summary>
		/// List setting: adds the List flag and sets limits 0..entry count with a 1-based default,
		/// e.g. three entries and default 1 give range 0..3 and stored value "1". An empty list
		/// passes max 0, which the INT8 and SINT8 branches of set_limits turn into their full
		/// range.
		/// </summary>
		public CubeTapeSetting( int id, string key, string description, Attribute attrib, string[] valid_values_list, int default_val = 1 )
			: this( id, key, description, attrib )
		{
			Attrib |= Attribute.List;
			ValidValuesList = valid_values_list;

			set_limits(attrib, -1, 0, (uint)valid_values_list.Length, default_val);
		}

		/// <summary>
		/// Numeric setting with explicit limits: the chained constructor first applies defaults,
		/// then set_limits runs again with the given min, max and default, and that default becomes
		/// the stored value.
		/// </summary>
		public CubeTapeSetting( int id, string key, string description, Attribute attrib, int min, uint max, int default_val ) 
			: this( id, key, description, attrib )
		{
			Trace.Assert(!((attrib & Attribute.Array) == Attribute.Array));
			Trace.Assert(!((attrib & Attribute.String) == Attribute.String));

			set_limits(attrib, -1, min, max, default_val);
		}

		/// <summary>
		/// Applies access bits, limits, the default value and the wire length in that order; the
		/// type switch may override the caller's limits, and a positive len overrides the type's
		/// length. The list and ranged constructors call it twice, so the second call's values win.
		/// </summary>
		void set_limits(Attribute attrib,int len = -1, int min = Int32.MinValue, uint max = UInt32.MaxValue, int default_val = 0)
		{
            // if neither set, assume RW
			if ( (attrib & Attribute.ReadWrite) == 0 ) 
				Attrib |= Attribute.ReadWrite;
			MinimumValue = min;
			MaximumValue = max;
			DefaultValue = default_val;

			// The default becomes the current value before the type switch adjusts the limits, and
			// it is not clamped to them.
			SetValue(default_val.ToString());

			Length = 0;
			switch ( attrib & Attribute.TypeMask )
			{
				// BOOL is forced to 0..1 whatever limits the caller passed.
				case Attribute.BOOL:
					Length = 1;
					MinimumValue = 0;
					MaximumValue = 1;
					break;
				case Attribute.INT8:
					Length = 1;
					// int.MinValue, and 0 or UInt32.MaxValue, are the "not given" markers, so an
					// explicit max of 0 on INT8 or SINT8 still becomes the type's full range.
					MinimumValue = (min == int.MinValue) ? 0 : min;
					MaximumValue = (max == 0 || max == UInt32.MaxValue) ? 255 : max;
					break;
				case Attribute.SINT8:
					Length = 1;
					MinimumValue = (min == int.MinValue) ? -128 : min;
					MaximumValue = (max == 0 || max == UInt32.MaxValue) ? 127 : max;
					break;
				case Attribute.INT16:
					Length = 2;
					// all other min & max values are set by caller
					break;
				case Attribute.INT32:
					Length = 4;
					break;
				case Attribute.FLOAT32:
					Length = 4;
					break;
				case Attribute.String:
					MinimumValue = 1;
					MaximumValue = Length;
					break;
				case Attribute.Array:
					MinimumValue = Length;
					MaximumValue = Length;
					break;
				// An unhandled type code such as Custom stops in an attached debugger and zeroes
				// the limits and length, so the assert below fires unless len is positive.
				default:
					Debugger.Break();
					MaximumValue = 0;
					MinimumValue = 0;
					Length = 0;
					break;
			}

			// A len of zero or less, including the default -1, keeps the length chosen by the
			// type.
			if ( len > 0 ) // override the len
				Length = (byte)len;
			Trace.Assert(Length != 0);
		}

		public override string ToString()
		{
			return Key;
		}

		#region STX/ETX Packets
		/// <summary>
		/// Read request whose payload is only the setting ID as one byte; the controller's reply
		/// goes through DecodeResponse.
		/// </summary>
		public ELRITRA.STXETX_TransmitPacket BuildReadRequest()
		{
			ELRITRA.STXETX_TransmitPacket req = new ELRITRA.STXETX_TransmitPacket(ControllerMessage.MessageType.ReadSetting, 1);
			req.Add((byte)this.ID);
			req.BuildFinished();

			return req;
		}

		/// <summary>
		/// Write request: the ID byte followed by the encoded current value; BuildFinished is
		/// called only after the whole payload has been added.
		/// </summary>
		public ELRITRA.STXETX_TransmitPacket BuildWriteRequest()
		{
			ELRITRA.STXETX_TransmitPacket req = new ELRITRA.STXETX_TransmitPacket(ControllerMessage.MessageType.WriteSetting, 250);
			req.Add((byte)this.ID);
			add_value(ref req);
			req.BuildFinished();

			return req;
		}

		/// <summary>
		/// Encodes the stored text into pkt by type and returns the payload bytes counted. Numeric
		/// text is split on spaces (on ':' for list settings), and each token is added when it
		/// parses for the type and skipped otherwise; e.g. INT16 "1000 2000" adds two ushorts and
		/// returns 4.
		/// </summary>
		byte add_value(ref ELRITRA.STXETX_TransmitPacket pkt)
		{
			ushort val16;
			uint val32;
			byte val8;
			sbyte sval8;
			float valf;

			byte length = 0;
			string[] vals = (GetStringValue().Split(new char[] { ' ' }));
			if ( (Attrib & Attribute.List) == Attribute.List )
			{
				vals = (GetStringValue().Split(new char[] { ':' }));
			}
			
			switch ( Attrib & Attribute.TypeMask )
			{
				case Attribute.BOOL:
				case Attribute.INT8:
					foreach ( string s in vals )
					{
						if ( byte.TryParse(s, out val8 ) )
						{
							pkt.Add(val8);
							length += 1;
						}
					}
					break;
				case Attribute.SINT8:
					foreach ( string s in vals )
					{
						if ( sbyte.TryParse(s, out sval8 ) )
						{
							// The sbyte's two's-complement bits are sent, so -1 goes out as 0xFF.
							pkt.Add((byte)sval8);
							length += 1;
						}
					}
					break;
				case Attribute.Array:
					foreach ( string s in vals )
					{
						// Array tokens are hex pairs, the form DecodeReadSettingResponse produces;
						// byte.Parse throws on any token that is not hex, including the empty
						// token left by two adjacent spaces.
						byte val = byte.Parse( s, System.Globalization.NumberStyles.HexNumber );
						pkt.Add(val );
						length += 1;
					}
					break;
				case Attribute.INT16:
					foreach (string s in vals)
					{
						if ( ushort.TryParse( s, out val16 ) )
						{
							pkt.Add(val16);
							length += 2;
						}
					}
					break;
				case Attribute.INT32:
					foreach ( string s in vals )
					{
						if ( uint.TryParse( s, out val32 ) )
						{ 
							pkt.Add(val32);
							length += 4;
						}
					}
					break;
				case Attribute.FLOAT32:
					foreach ( string s in vals )
					{
						if ( float.TryParse( s, out valf ) )
						{
							Debugger.Break();
							length += 4;
						}
					}
					break;
				case Attribute.String:
					// Each char is cut to its low byte, so only single-byte characters reach the
					// device unchanged. Shorter text is padded with blanks to the whole field.
					string text = _value_string.PadRight(this.Length);
					for ( int i = 0; i < text.Length; i++ )
					{
						byte val = (byte)text[i];
						pkt.Add(val);
						length += 1;
					}
					break;
				default:
					Debugger.Break();
					break;
			}
			return length;
		}

		/// <summary>
		/// Records the raw packet text, then routes on the message type at byte 2; an unexpected
		/// type sets Error, asserts and returns false without touching the value.
		/// </summary>
		public bool DecodeResponse( ELRITRA.STXETX_ReceivePacket rx_pkt )
		{
			bool ok = false;
			this.Response = rx_pkt.ToString();
			this.Error = "";

			ControllerMessage.MessageType rx_msg = (ControllerMessage.MessageType)rx_pkt.GetByte(2);
			switch ( rx_msg )
			{
				case ControllerMessage.MessageType.ReadSettingResponse:
					ok = DecodeReadSettingResponse(rx_pkt);
					break;
				case ControllerMessage.MessageType.WriteSettingResponse:
					ok = DecodeWriteSettingResponse(rx_pkt);
					break;
				default:
					this.Error = string.Format( "Setting:{0} DecodeResponse() Failed: Unexpected Message type '{1}'", this.Key, rx_msg );
					Trace.Assert(false, this.Error);
					break;
			}
			return ok;
		}

		/// <summary>
		/// Asserts that byte 4 names this setting, then reads Length bytes of payload in steps of
		/// the type's size and stores them as space-separated text through SetValue, which trims
		/// the trailing blank; e.g. INT16 with Length 4 reads two values and stores "10 20".
		/// Returns true in every case.
		/// </summary>
		private bool DecodeReadSettingResponse( ELRITRA.STXETX_ReceivePacket rx_pkt )
		{
			string readback = "";

			byte setting_index = rx_pkt.GetByte(4);
			Trace.Assert(this.ID == setting_index);

			int val;
			Attribute a_type = ( Attrib & Attribute.TypeMask );
            switch (a_type)
            {

                case Attribute.BOOL:
                    Trace.Assert(this.Length == 1);
                    readback = rx_pkt.GetByte(-1) == 0 ? "0" : "1" ;
                    break;
                case Attribute.INT8:
                    for (int i = 0; i < this.Length; i++)
                    {
                        val = rx_pkt.GetByte(-1);
                        readback += val.ToString() + " ";
                    }
                    break;
                case Attribute.SINT8:
                    for (int i = 0; i < this.Length; i++)
                    {
                        // The byte is reinterpreted as signed, so 0xFF reads as -1.
                        val = (sbyte)rx_pkt.GetByte(-1);
                        readback += val.ToString() + " ";
                    }
                    break;
                case Attribute.INT16:
                    for (int i = 0; i < this.Length; i += 2)
                    {
                        val = rx_pkt.GetUshort(-1);
                        readback += val.ToString() + " ";
                    }
                    break;
                case Attribute.INT32:
                    for (int i = 0; i < this.Length; i += 4)
                    {
                        ulong val32 = rx_pkt.GetUlong(-1);
                        readback += val32.ToString() + " ";
                    }
                    break;
                case Attribute.FLOAT32:
                    for (int i = 0; i < this.Length; i += 4)
                    {
                        float valf = rx_pkt.GetFloat(1.0F, -1);
                        readback += valf.ToString("f2" ) + " ";
                    }
                    break;
                case Attribute.String:
                    readback = rx_pkt.GetString(this.Length, -1);
                    break;
                case Attribute.Array:
                    // Bytes become hex pairs such as "0A FF", the form add_value parses, so a
                    // value read back can be written out again unchanged.
                    readback = BitConverter.ToString(rx_pkt.GetByteArray(this.Length, -1)).Replace("-", " ");
                    break;
                default:
                    Trace.Assert( false, string.Format ("Setting:{0} DecodeResponse(): Failed. Unexpected attribute:{1:X}", this.Key, ( Attrib & Attribute.TypeMask )));
                    break;
            }
			this.SetValue(readback);

            return ( true );
        }

		/// <summary>
		/// Only the echoed setting index is checked; the method returns true in every case.
		/// </summary>
		private bool DecodeWriteSettingResponse( ELRITRA.STXETX_ReceivePacket rx_pkt )
		{
			byte setting_index = rx_pkt.GetByte(4);
			Trace.Assert(this.ID == setting_index);

			return (true);
		}
		#endregion

		/// <summary>
		/// One-time setup of a control bound to this setting: tooltip from Description, then by
		/// exact type (GetType is compared, so subclasses take the failure branch) limits, text,
		/// list items or check state. CheckBox gets DefaultValue rather than the stored value, and
		/// NumericUpDown gets only its limits; UpdateUIControl supplies current values.
		/// </summary>
		public bool ConfigureControl(Control ctl, ToolTip tt)
		{
			bool ok = true;
			tt.SetToolTip(ctl, this.Description);

			// configure values, etc
			if ( ctl.GetType() == typeof(NumericUpDown) )
			{
				NumericUpDown ctl_nud = (NumericUpDown)ctl;

				ctl_nud.Minimum = (decimal)MinimumValue;
				ctl_nud.Maximum = (decimal)MaximumValue;
			}
			else if ( ctl.GetType() == typeof(TextBox) )
			{
				TextBox ctl_tb = (TextBox)ctl;

                ctl_tb.Text = this.GetDisplayValue();
			}
			else if ( ctl.GetType() == typeof(Label) )
			{
				Label ctl_lbl = (Label)ctl;

                ctl_lbl.Text = this.GetDisplayValue();
			}
			else if ( ctl.GetType() == typeof(ListBox) )
			{
				ListBox ctl_lb = (ListBox)ctl;

				FillListBox(ctl_lb);
			}
			else if ( ctl.GetType() == typeof(CheckBox) )
			{
				CheckBox ctl_cb = (CheckBox)ctl;

                ctl_cb.Checked = (DefaultValue != 0);
			}
			else if ( ctl.GetType() == typeof(ComboBox) )
			{
				ComboBox ctl_cmb = (ComboBox)ctl;

				FillComboBox(ctl_cmb);
			}
			else
			{
				Trace.Assert(false, string.Format("ConfigureControl() Failed: Control:'{0}' Unexpected Control Type:{1} .", ctl.Name, ctl.GetType().ToString() ));
				ok = false;
			}

			return ok;
		}

		/// <summary>
		/// Copies the stored value into a control already set up by ConfigureControl; GetIntValue
		/// and GetBoolValue throw if the text is not a single integer. A ComboBox keeps its old
		/// selection when no item's number matches.
		/// </summary>
		public bool UpdateUIControl(Control ctl)
		{
			bool ok = true;
			// configure values, etc
			if ( ctl.GetType() == typeof(NumericUpDown) )
			{
				NumericUpDown ctl_nud = (NumericUpDown)ctl;

				ctl_nud.Value = (decimal)GetIntValue();
			}
			else if ( ctl.GetType() == typeof(TextBox) )
			{
				TextBox ctl_tb = (TextBox)ctl;

				ctl_tb.Text = GetDisplayValue();
			}
			else if ( ctl.GetType() == typeof(Label) )
			{
				Label ctl_lbl = (Label)ctl;

                ctl_lbl.Text = GetDisplayValue();
			}
			else if ( ctl.GetType() == typeof(ListBox) )
			{
				ListBox ctl_lb = (ListBox)ctl;

				ctl_lb.Text = GetDisplayValue();
			}
			else if ( ctl.GetType() == typeof(CheckBox) )
			{
				CheckBox ctl_cb = (CheckBox)ctl;

				ctl_cb.Checked = GetBoolValue();
			}
			else if ( ctl.GetType() == typeof(ComboBox) )
			{
				ComboBox ctl_cmb = (ComboBox)ctl;

				ComboBoxSelectItem(ctl_cmb, GetIntValue() );
			}
			else
			{
				Trace.Assert(false, string.Format("UpdateControl() Failed: Control:'{0}' Unexpected Control Type:{1} .", ctl.Name, ctl.GetType().ToString() ));
				ok = false;
			}
			return ( ok );
		}

		/// <summary>
		/// Items must be KeyValuePair&lt;string,int&gt; as FillComboBox adds them, or the cast
		/// throws; the first item with a matching number is selected.
		/// </summary>
		void ComboBoxSelectItem(ComboBox cb, int Value)
		{
			for ( int i = 0; i < cb.Items.Count; i++ )
			{
				KeyValuePair<string, int> p = (KeyValuePair<string,int>)cb.Items[i];
				if ( p.Value == Value )
				{
					cb.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Rebuilds the items as name/number pairs from ValidValuesList, shown by their Key;
		/// int.Parse throws if the text after ':' is not an integer.
		/// </summary>
		void FillListBox(ListBox lb)
		{
			lb.Items.Clear();
			foreach ( string s in this.ValidValuesList )
			{
				// parse the key:value pair strings
				string[] items = s.Split(new char[] {':'});
				Trace.Assert(items.Length == 2);
				KeyValuePair<string,int> p = new KeyValuePair<string,int>(items[0], int.Parse(items[1]));
                lb.Items.Add(p);
			}
            // SelectedIndex is 0-based here while the default for list settings is 1-based.
            lb.SelectedIndex = this.DefaultValue - 1;
			lb.DisplayMember = "Key";
			lb.ValueMember = "Value";
		}

		void FillComboBox(ComboBox cb)
		{
			cb.Items.Clear();
			foreach ( string s in this.ValidValuesList )
			{
				// parse the key:value pair strings
				string[] items = s.Split(new char[] {':'});
				Trace.Assert(items.Length == 2);
				KeyValuePair<string,int> p = new KeyValuePair<string,int>(items[0], int.Parse(items[1]));
				cb.Items.Add(p);
			}
			cb.DisplayMember = "Key";
			cb.ValueMember = "Value";

			// DefaultValue 1 selects the first item; 0 gives SelectedIndex -1, which leaves
			// nothing selected.
			cb.SelectedIndex = this.DefaultValue - 1;
		}

		/// <summary>
		/// Reverse of UpdateUIControl: reads the control into storage through SetValue. Label has
		/// no branch here and returns false through the failure path. List and combo boxes store
		/// the selected pair's number, not its position.
		/// </summary>
		public bool UpdateFromUIControl(Control ctl)
		{
			bool ok = true;
			// configure values, etc
			if ( ctl.GetType() == typeof(NumericUpDown) )
			{
				NumericUpDown ctl_nud = (NumericUpDown)ctl;

				// The decimal-to-int cast drops the fraction toward zero, so 2.9 is stored as 2.
				this.SetValue((int)ctl_nud.Value);
			}
			else if ( ctl.GetType() == typeof(TextBox) )
			{
				TextBox ctl_tb = (TextBox)ctl;

				string str = ctl_tb.Text;
				if ( (this.Attrib & Attribute.String) == Attribute.String )
				{
					// 'ÿ' (char 0xFF) is trimmed along with NULs, blanks and line breaks.
					str = str.Trim(new char[] { '\0', 'ÿ', ' ', '\r', '\n' });
					str = str.PadRight(this.Length);
				}
				SetValue(str);
			}
			else if ( ctl.GetType() == typeof(ListBox) )
			{
				ListBox ctl_lb = (ListBox)ctl;
				Trace.Assert(ctl_lb.SelectedItem != null);
				KeyValuePair<string, int> val = (KeyValuePair<string, int>)ctl_lb.SelectedItem;
				SetValue(val.Value);
			}
			else if ( ctl.GetType() == typeof(CheckBox) )
			{
				CheckBox ctl_cb = (CheckBox)ctl;

				int val = ctl_cb.Checked ? 1 : 0;
				SetValue(val);
			}
			else if ( ctl.GetType() == typeof(ComboBox) )
			{
				ComboBox ctl_cmb = (ComboBox)ctl;
				
				Trace.Assert(ctl_cmb.SelectedItem != null);
				KeyValuePair<string, int> val = (KeyValuePair<string, int>)ctl_cmb.SelectedItem;
				SetValue(val.Value);
			}
			else
			{
				Trace.Assert(false, string.Format("UpdateControl() Failed: Control:'{0}' Unexpected Control Type:{1} .", ctl.Name, ctl.GetType().ToString() ));
				ok = false;
			}
			return ( ok );
		}

		/// <summary>
		/// Forwards to the shared numeric-entry check, which decides whether to cancel via e.
		/// </summary>
		void NumericValue_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ELRITRA.Validation.NumericEntry_Validating(sender, e);
		}

		/// <summary>
		/// Holds members read from serialised data that this type does not declare, so they are
		/// written back on the next save.
		/// </summary>
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataObjectValue;
			}
			set
			{
				this.extensionDataObjectValue = value;
			}
		}
		#endregion
	}
}
