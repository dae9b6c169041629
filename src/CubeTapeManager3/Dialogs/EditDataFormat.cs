using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using ELRITRA;

namespace CubeTapeManager3.Dialogs
{
	/// <summary>
	/// Modal dialog that edits the Field list of one DataFormatDefinition. Entries are appended at
	/// the end; the user's own text is stored as SeparatorCustom, one Field per character,
	/// SeparatorCustomEnd.
	/// </summary>
	public class EditDataFormat : Form
	{
		#region Initialization

		/// <summary>
		/// Edits a deep copy. On OK the edited list replaces the Format of the very object passed
		/// in (it is the one held in the configuration's list); Cancel leaves it untouched.
		/// </summary>
		public static DialogResult EditDFD( ref DataFormatDefinition dfd )
		{
			using ( EditDataFormat f = new EditDataFormat( DataFormatDefinition.DeepCopy( dfd )))
			{
				DialogResult r = f.ShowDialog();
				if ( r == DialogResult.OK )
				{
					dfd.Format.Clear();
					dfd.Format.AddRange( f._Copy.Format );
					Trace.WriteLine( string.Format( "EditDFD: dfd:{0} new format:{1}", dfd.ID, dfd.FormatToString() ));
				}
				return r;
			}
		}

		private EditDataFormat( DataFormatDefinition copy )
		{
			InitializeComponent();
			ELRITRA.Convert.UpdateProductName( this.Controls, null );
			this.Text = ELRITRA.Convert.ToProdName( this.Text );

			_Copy = copy;
			// Everything from the first End on is ignored by the device and by FormatToString, so
			// the terminator is not kept as an editable entry; BuildWriteDataFormat pads with End.
			int end = _Copy.Format.IndexOf( Field.End );
			if ( end != -1 )
			{
				Trace.WriteLine( string.Format( "EditDataFormat: dfd:{0} dropping {1} entries from End on", _Copy.ID, _Copy.Format.Count - end ));
				_Copy.Format.RemoveRange( end, _Copy.Format.Count - end );
			}

			for ( Field f = Field.FieldFirst + 1; f < Field.FieldLast; f++ )
				DataFieldComboBox.Items.Add( f.ToDescriptionString() );
			for ( Field f = Field.SeparatorFirst + 1; f <= Field.SeparatorSlash; f++ )
				SeparatorComboBox.Items.Add( f.ToDescriptionString() );
			DataFieldComboBox.SelectedIndex = 0;
			SeparatorComboBox.SelectedIndex = 0;
			CustomTextBox.MaxLength = DataFormatDefinition.MaxCustomFieldSeperatorLength;
			CustomTextHintLabel.Text = string.Format( "Your own separator text, up to {0} characters.", DataFormatDefinition.MaxCustomFieldSeperatorLength );
			this.Text = string.Format( "{0} - ID {1}", this.Text, _Copy.ID );

			ModelToView();
		}

		private readonly DataFormatDefinition _Copy;

		#endregion

		#region Event Handlers

		private void AddFieldButton_Click( object sender, EventArgs e )
		{
			AddEntries( new List<Field> { Field.FieldFirst + 1 + DataFieldComboBox.SelectedIndex } );
		}

		private void AddSeparatorButton_Click( object sender, EventArgs e )
		{
			AddEntries( new List<Field> { Field.SeparatorFirst + 1 + SeparatorComboBox.SelectedIndex } );
		}

		/// <summary>
		/// Only printable ASCII is taken: each character is stored as one byte, and codes below
		/// 0x20 would read as End or as data fields.
		/// </summary>
		private void AddTextButton_Click( object sender, EventArgs e )
		{
			// The box's MaxLength already keeps the text within MaxCustomFieldSeperatorLength.
			string text = CustomTextBox.Text;
			if ( text.Length == 0 )
				return;
			List<Field> entries = new List<Field> { Field.SeparatorCustom };
			foreach ( char c in text )
			{
				if ( c < 0x20 || c > 0x7E )
				{
					MessageBox.Show( string.Format( "The character '{0}' cannot be sent. Use letters, digits, spaces and punctuation only.", c ), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				entries.Add( (Field) c );
			}
			entries.Add( Field.SeparatorCustomEnd );
			if ( AddEntries( entries ))
				CustomTextBox.Clear();
		}

		/// <summary>
		/// Any entry of a custom text block (its markers or its characters) removes the whole
		/// block.
		/// </summary>
		private void RemoveButton_Click( object sender, EventArgs e )
		{
			int idx = EntriesListBox.SelectedIndex;
			if ( idx == -1 )
				return;

			// A block runs from SeparatorCustom to the next SeparatorCustomEnd, or to the end of an
			// unterminated list.
			int first = idx, last = idx;
			for ( int i = 0, start = -1; i < _Copy.Format.Count; i++ )
			{
				if ( start == -1 && _Copy.Format[i] == Field.SeparatorCustom )
					start = i;
				if ( start != -1 && ( _Copy.Format[i] == Field.SeparatorCustomEnd || i == _Copy.Format.Count - 1 ))
				{
					if ( start <= idx && idx <= i )
					{
						first = start;
						last = i;
						break;
					}
					start = -1;
				}
			}
			_Copy.Format.RemoveRange( first, last - first + 1 );
			ModelToView();
			if ( _Copy.Format.Count > 0 )
				EntriesListBox.SelectedIndex = Math.Min( first, _Copy.Format.Count - 1 );
		}

		private void EntriesListBox_SelectedIndexChanged( object sender, EventArgs e )
		{
			RemoveButton.Enabled = EntriesListBox.SelectedIndex != -1;
		}

		/// <summary>
		/// While the text box has the focus, Enter adds the text instead of closing the dialog.
		/// </summary>
		private void CustomTextBox_Enter( object sender, EventArgs e )
		{
			this.AcceptButton = AddTextButton;
		}

		private void CustomTextBox_Leave( object sender, EventArgs e )
		{
			this.AcceptButton = OKButton;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Appends all entries or, when they would not fit within MaxFormatLength, none.
		/// </summary>
		private bool AddEntries( List<Field> entries )
		{
			if ( _Copy.Format.Count + entries.Count > DataFormatDefinition.MaxFormatLength )
			{
				MessageBox.Show( string.Format( "A format holds at most {0} entries; {1} are free.", DataFormatDefinition.MaxFormatLength, Math.Max( 0, DataFormatDefinition.MaxFormatLength - _Copy.Format.Count )), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			_Copy.Format.AddRange( entries );
			ModelToView();
			EntriesListBox.SelectedIndex = _Copy.Format.Count - 1;
			return true;
		}

		private void ModelToView()
		{
			EntriesListBox.BeginUpdate();
			EntriesListBox.Items.Clear();
			bool custom = false;
			foreach ( Field f in _Copy.Format )
			{
				if ( f == Field.SeparatorCustomEnd )
					custom = false;
				EntriesListBox.Items.Add( custom ? string.Format( "      '{0}'", (char) f ) : f.ToDescriptionString() );
				if ( f == Field.SeparatorCustom )
					custom = true;
			}
			EntriesListBox.EndUpdate();

			FormatLabel.Text = _Copy.FormatToString();
			ExampleLabel.Text = _Copy.FormatToExampleString();
			CountLabel.Text = string.Format( "{0} of {1} entries", _Copy.Format.Count, DataFormatDefinition.MaxFormatLength );
			RemoveButton.Enabled = EntriesListBox.SelectedIndex != -1;
		}

		#endregion

		#region Auto-Generated Code

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.FormatLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ExampleLabel = new System.Windows.Forms.Label();
			this.EntriesListBox = new System.Windows.Forms.ListBox();
			this.RemoveButton = new System.Windows.Forms.Button();
			this.CountLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.DataFieldComboBox = new System.Windows.Forms.ComboBox();
			this.AddFieldButton = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.SeparatorComboBox = new System.Windows.Forms.ComboBox();
			this.AddSeparatorButton = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.CustomTextBox = new System.Windows.Forms.TextBox();
			this.AddTextButton = new System.Windows.Forms.Button();
			this.CustomTextHintLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Format:";
			this.FormatLabel.AutoEllipsis = true;
			this.FormatLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.FormatLabel.Location = new System.Drawing.Point(78, 10);
			this.FormatLabel.Name = "FormatLabel";
			this.FormatLabel.Size = new System.Drawing.Size(470, 56);
			this.FormatLabel.TabIndex = 1;
			// "Date & Time" must not turn its & into a mnemonic.
			this.FormatLabel.UseMnemonic = false;
			this.label2.Location = new System.Drawing.Point(12, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Example:";
			this.ExampleLabel.AutoEllipsis = true;
			this.ExampleLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ExampleLabel.Location = new System.Drawing.Point(78, 74);
			this.ExampleLabel.Name = "ExampleLabel";
			this.ExampleLabel.Size = new System.Drawing.Size(470, 56);
			this.ExampleLabel.TabIndex = 3;
			this.ExampleLabel.UseMnemonic = false;
			this.EntriesListBox.Location = new System.Drawing.Point(12, 142);
			this.EntriesListBox.Name = "EntriesListBox";
			this.EntriesListBox.Size = new System.Drawing.Size(220, 238);
			this.EntriesListBox.TabIndex = 4;
			this.EntriesListBox.SelectedIndexChanged += new System.EventHandler(this.EntriesListBox_SelectedIndexChanged);
			this.RemoveButton.Location = new System.Drawing.Point(12, 388);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new System.Drawing.Size(74, 25);
			this.RemoveButton.TabIndex = 5;
			this.RemoveButton.Text = "Remove";
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
			this.CountLabel.Location = new System.Drawing.Point(92, 394);
			this.CountLabel.Name = "CountLabel";
			this.CountLabel.Size = new System.Drawing.Size(140, 13);
			this.CountLabel.TabIndex = 6;
			this.CountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label3.Location = new System.Drawing.Point(250, 145);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "Data Field:";
			this.DataFieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DataFieldComboBox.Location = new System.Drawing.Point(326, 142);
			this.DataFieldComboBox.Name = "DataFieldComboBox";
			this.DataFieldComboBox.Size = new System.Drawing.Size(140, 21);
			this.DataFieldComboBox.TabIndex = 8;
			this.AddFieldButton.Location = new System.Drawing.Point(474, 140);
			this.AddFieldButton.Name = "AddFieldButton";
			this.AddFieldButton.Size = new System.Drawing.Size(74, 25);
			this.AddFieldButton.TabIndex = 9;
			this.AddFieldButton.Text = "Add";
			this.AddFieldButton.Click += new System.EventHandler(this.AddFieldButton_Click);
			this.label4.Location = new System.Drawing.Point(250, 180);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(70, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "Separator:";
			this.SeparatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SeparatorComboBox.Location = new System.Drawing.Point(326, 177);
			this.SeparatorComboBox.Name = "SeparatorComboBox";
			this.SeparatorComboBox.Size = new System.Drawing.Size(140, 21);
			this.SeparatorComboBox.TabIndex = 11;
			this.AddSeparatorButton.Location = new System.Drawing.Point(474, 175);
			this.AddSeparatorButton.Name = "AddSeparatorButton";
			this.AddSeparatorButton.Size = new System.Drawing.Size(74, 25);
			this.AddSeparatorButton.TabIndex = 12;
			this.AddSeparatorButton.Text = "Add";
			this.AddSeparatorButton.Click += new System.EventHandler(this.AddSeparatorButton_Click);
			this.label5.Location = new System.Drawing.Point(250, 215);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(70, 13);
			this.label5.TabIndex = 13;
			this.label5.Text = "Own Text:";
			this.CustomTextBox.Location = new System.Drawing.Point(326, 212);
			this.CustomTextBox.Name = "CustomTextBox";
			this.CustomTextBox.Size = new System.Drawing.Size(140, 20);
			this.CustomTextBox.TabIndex = 14;
			this.CustomTextBox.Enter += new System.EventHandler(this.CustomTextBox_Enter);
			this.CustomTextBox.Leave += new System.EventHandler(this.CustomTextBox_Leave);
			this.AddTextButton.Location = new System.Drawing.Point(474, 210);
			this.AddTextButton.Name = "AddTextButton";
			this.AddTextButton.Size = new System.Drawing.Size(74, 25);
			this.AddTextButton.TabIndex = 15;
			this.AddTextButton.Text = "Add Text";
			this.AddTextButton.Click += new System.EventHandler(this.AddTextButton_Click);
			this.CustomTextHintLabel.Location = new System.Drawing.Point(250, 240);
			this.CustomTextHintLabel.Name = "CustomTextHintLabel";
			this.CustomTextHintLabel.Size = new System.Drawing.Size(298, 13);
			this.CustomTextHintLabel.TabIndex = 16;
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(474, 388);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(74, 25);
			this.OKButton.TabIndex = 18;
			this.OKButton.Text = "OK";
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(394, 388);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(74, 25);
			this.Cancel_Button.TabIndex = 17;
			this.Cancel_Button.Text = "Cancel";
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(560, 425);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.label1, this.FormatLabel, this.label2, this.ExampleLabel, this.EntriesListBox,
			this.RemoveButton, this.CountLabel, this.label3, this.DataFieldComboBox, this.AddFieldButton,
			this.label4, this.SeparatorComboBox, this.AddSeparatorButton, this.label5, this.CustomTextBox,
			this.AddTextButton, this.CustomTextHintLabel, this.Cancel_Button, this.OKButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditDataFormat";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Data Format";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label FormatLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label ExampleLabel;
		private System.Windows.Forms.ListBox EntriesListBox;
		private System.Windows.Forms.Button RemoveButton;
		private System.Windows.Forms.Label CountLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox DataFieldComboBox;
		private System.Windows.Forms.Button AddFieldButton;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox SeparatorComboBox;
		private System.Windows.Forms.Button AddSeparatorButton;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox CustomTextBox;
		private System.Windows.Forms.Button AddTextButton;
		private System.Windows.Forms.Label CustomTextHintLabel;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button Cancel_Button;

		#endregion
	}
}
