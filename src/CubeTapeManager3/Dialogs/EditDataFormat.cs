/*
 * Lets the user build a data format's Field list on a deep copy and writes it back only on OK. The
 * constructor cuts everything from the first End onward, fills the two combo boxes from contiguous
 * ranges of the Field enum, and calls ModelToView. Every edit calls ModelToView again to rebuild
 * the list box and the format and example labels from _Copy. Adds go through AddEntries, which
 * appends a whole group or nothing; Remove deletes one entry or the whole custom text block around
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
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
					// Refills the existing Format list in place, so dfd keeps the same List
					// instance.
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

			_Copy = copy;
			// Everything from the first End on is ignored by the device and by FormatToString, so
			// the terminator is not kept as an editable entry; BuildWriteDataFormat pads with End.
			int end = _Copy.Format.IndexOf( Field.End );
			if ( end != -1 )
			{
				Trace.WriteLine( string.Format( "EditDataFormat: dfd:{0} dropping {1} entries from End on", _Copy.ID, _Copy.Format.Count - end ));
				_Copy.Format.RemoveRange( end, _Copy.Format.Count - end );
			}

			// A combo index maps back to the enum by offset: index i is FieldFirst + 1 + i, as
			// AddFieldButton_Click reads it, so items must be added in enum order.
			for ( Field f = Field.FieldFirst + 1; f < Field.FieldLast; f++ )
				DataFieldComboBox.Items.Add( f.ToDescriptionString() );
			// Separators run up to SeparatorSlash inclusive; AddSeparatorButton_Click maps index i
			// back to SeparatorFirst + 1 + i.
			for ( Field f = Field.SeparatorFirst + 1; f <= Field.SeparatorSlash; f++ )
				SeparatorComboBox.Items.Add( f.ToDescriptionString() );
			// With index 0 selected, the Add handlers never compute an offset from -1.
			DataFieldComboBox.SelectedIndex = 0;
			SeparatorComboBox.SelectedIndex = 0;
			CustomTextBox.MaxLength = DataFormatDefinition.MaxCustomFieldSeparatorLength;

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

		private void AddTextButton_Click( object sender, EventArgs e )
		{
			// The box's MaxLength already keeps the text within MaxCustomFieldSeparatorLength.
			string text = CustomTextBox.Text;
			if ( text.Length == 0 )
				return;
			List<Field> entries = new List<Field> { Field.SeparatorCustom };
			// Each character is stored as its code cast to Field. For example, "AB" becomes
			// SeparatorCustom, (Field)65, (Field)66, SeparatorCustomEnd, which is four entries.
			foreach ( char c in text )
				entries.Add( (Field) c );
			entries.Add( Field.SeparatorCustomEnd );
			// When the block does not fit, the text stays in the box.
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
			// start marks an open block. For example, with [X, SeparatorCustom, 'A',
			// SeparatorCustomEnd, Y] and idx 2, first is 1 and last is 3, so three entries are
			// removed.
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
			// When idx lies in no block, first and last stay at idx and only that entry is
			// removed.
			_Copy.Format.RemoveRange( first, last - first + 1 );
			ModelToView();
			// Selects the entry now at the removed position, or the last entry when the tail was
			// removed.
			if ( _Copy.Format.Count > 0 )
				EntriesListBox.SelectedIndex = Math.Min( first, _Copy.Format.Count - 1 );
		}

		private void EntriesListBox_SelectedIndexChanged( object sender, EventArgs e )
		{
			RemoveButton.Enabled = EntriesListBox.SelectedIndex != -1;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Appends all entries or, when they would not fit within MaxFormatLength, none.
		/// </summary>
		private bool AddEntries( List<Field> entries )
		{
			// The whole group is counted, so a text of n characters needs n + 2 free slots.
			if ( _Copy.Format.Count + entries.Count > DataFormatDefinition.MaxFormatLength )
				return false;
			_Copy.Format.AddRange( entries );
			ModelToView();
			// Selecting the new last entry also enables Remove through SelectedIndexChanged.
			EntriesListBox.SelectedIndex = _Copy.Format.Count - 1;
			return true;
		}

		private void ModelToView()
		{
			EntriesListBox.BeginUpdate();
			EntriesListBox.Items.Clear();
			// custom is true only between the markers, so those entries show as the quoted
			// character. The markers themselves show their descriptions because the flag is
			// cleared before the Add and set after it.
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
			// Items.Clear drops the selection, so Remove stays disabled until a caller sets
			// SelectedIndex.
			RemoveButton.Enabled = EntriesListBox.SelectedIndex != -1;
		}

		#endregion

		#region Auto-Generated Code

		/// <summary>
		/// OKButton and Cancel_Button carry a DialogResult, so either one closes the modal dialog
		/// with the result that EditDFD tests.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.FormatLabel = new Label();
			this.label2 = new Label();
			this.ExampleLabel = new Label();
			this.EntriesListBox = new ListBox();
			this.RemoveButton = new Button();
			this.label3 = new Label();
			this.DataFieldComboBox = new ComboBox();
			this.AddFieldButton = new Button();
			this.label4 = new Label();
			this.SeparatorComboBox = new ComboBox();
			this.AddSeparatorButton = new Button();
			this.label5 = new Label();
			this.CustomTextBox = new TextBox();
			this.AddTextButton = new Button();
			this.OKButton = new Button();
			this.Cancel_Button = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new Size(60, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Format:";
			// 
			// FormatLabel
			// 
			this.FormatLabel.AutoEllipsis = true;
			this.FormatLabel.BorderStyle = BorderStyle.Fixed3D;
			this.FormatLabel.Location = new Point(78, 10);
			this.FormatLabel.Name = "FormatLabel";
			this.FormatLabel.Size = new Size(470, 56);
			this.FormatLabel.TabIndex = 1;
			// "Date & Time" must not turn its & into a mnemonic.
			this.FormatLabel.UseMnemonic = false;
			// 
			// label2
			// 
			this.label2.Location = new Point(12, 76);
			this.label2.Name = "label2";
			this.label2.Size = new Size(60, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Example:";
			// 
			// ExampleLabel
			// 
			this.ExampleLabel.AutoEllipsis = true;
			this.ExampleLabel.BorderStyle = BorderStyle.Fixed3D;
			this.ExampleLabel.Location = new Point(78, 74);
			this.ExampleLabel.Name = "ExampleLabel";
			this.ExampleLabel.Size = new Size(470, 56);
			this.ExampleLabel.TabIndex = 3;
			this.ExampleLabel.UseMnemonic = false;
			// 
			// EntriesListBox
			// 
			this.EntriesListBox.Location = new Point(12, 142);
			this.EntriesListBox.Name = "EntriesListBox";
			this.EntriesListBox.Size = new Size(220, 238);
			this.EntriesListBox.TabIndex = 4;
			this.EntriesListBox.SelectedIndexChanged += new System.EventHandler(this.EntriesListBox_SelectedIndexChanged);
			// 
			// RemoveButton
			// 
			this.RemoveButton.Location = new Point(12, 388);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new Size(74, 25);
			this.RemoveButton.TabIndex = 5;
			this.RemoveButton.Text = "Remove";
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
			// 
			// label3
			// 
			this.label3.Location = new Point(250, 145);
			this.label3.Name = "label3";
			this.label3.Size = new Size(70, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "Data Field:";
			// 
			// DataFieldComboBox
			// 
			this.DataFieldComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.DataFieldComboBox.Location = new Point(326, 142);
			this.DataFieldComboBox.Name = "DataFieldComboBox";
			this.DataFieldComboBox.Size = new Size(140, 21);
			this.DataFieldComboBox.TabIndex = 8;
			// 
			// AddFieldButton
			// 
			this.AddFieldButton.Location = new Point(474, 140);
			this.AddFieldButton.Name = "AddFieldButton";
			this.AddFieldButton.Size = new Size(74, 25);
			this.AddFieldButton.TabIndex = 9;
			this.AddFieldButton.Text = "Add";
			this.AddFieldButton.Click += new System.EventHandler(this.AddFieldButton_Click);
			// 
			// label4
			// 
			this.label4.Location = new Point(250, 180);
			this.label4.Name = "label4";
			this.label4.Size = new Size(70, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "Separator:";
			// 
			// SeparatorComboBox
			// 
			this.SeparatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.SeparatorComboBox.Location = new Point(326, 177);
			this.SeparatorComboBox.Name = "SeparatorComboBox";
			this.SeparatorComboBox.Size = new Size(140, 21);
			this.SeparatorComboBox.TabIndex = 11;
			// 
			// AddSeparatorButton
			// 
			this.AddSeparatorButton.Location = new Point(474, 175);
			this.AddSeparatorButton.Name = "AddSeparatorButton";
			this.AddSeparatorButton.Size = new Size(74, 25);
			this.AddSeparatorButton.TabIndex = 12;
			this.AddSeparatorButton.Text = "Add";
			this.AddSeparatorButton.Click += new System.EventHandler(this.AddSeparatorButton_Click);
			// 
			// label5
			// 
			this.label5.Location = new Point(250, 215);
			this.label5.Name = "label5";
			this.label5.Size = new Size(70, 13);
			this.label5.TabIndex = 13;
			this.label5.Text = "Own Text:";
			// 
			// CustomTextBox
			// 
			this.CustomTextBox.Location = new Point(326, 212);
			this.CustomTextBox.Name = "CustomTextBox";
			this.CustomTextBox.Size = new Size(140, 20);
			this.CustomTextBox.TabIndex = 14;
			// 
			// AddTextButton
			// 
			this.AddTextButton.Location = new Point(474, 210);
			this.AddTextButton.Name = "AddTextButton";
			this.AddTextButton.Size = new Size(74, 25);
			this.AddTextButton.TabIndex = 15;
			this.AddTextButton.Text = "Add Text";
			this.AddTextButton.Click += new System.EventHandler(this.AddTextButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = DialogResult.OK;
			this.OKButton.Location = new Point(474, 388);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new Size(74, 25);
			this.OKButton.TabIndex = 18;
			this.OKButton.Text = "OK";
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.DialogResult = DialogResult.Cancel;
			this.Cancel_Button.Location = new Point(394, 388);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new Size(74, 25);
			this.Cancel_Button.TabIndex = 17;
			this.Cancel_Button.Text = "Cancel";
			// 
			// EditDataFormat
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new Size(560, 425);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.FormatLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ExampleLabel);
			this.Controls.Add(this.EntriesListBox);
			this.Controls.Add(this.RemoveButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.DataFieldComboBox);
			this.Controls.Add(this.AddFieldButton);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.SeparatorComboBox);
			this.Controls.Add(this.AddSeparatorButton);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.CustomTextBox);
			this.Controls.Add(this.AddTextButton);
			this.Controls.Add(this.Cancel_Button);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditDataFormat";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Edit Data Format";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private Label label1;
		private Label FormatLabel;
		private Label label2;
		private Label ExampleLabel;
		private ListBox EntriesListBox;
		private Button RemoveButton;
		private Label label3;
		private ComboBox DataFieldComboBox;
		private Button AddFieldButton;
		private Label label4;
		private ComboBox SeparatorComboBox;
		private Button AddSeparatorButton;
		private Label label5;
		private TextBox CustomTextBox;
		private Button AddTextButton;
		private Button OKButton;
		private Button Cancel_Button;

		#endregion
	}
}
