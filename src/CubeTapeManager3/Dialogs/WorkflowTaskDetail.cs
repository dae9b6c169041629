/*
 * Edits the ushort value of each step of a workflow task on a private copy of its customisation
 * list, and writes the values back only on OK. The constructor builds one list view row per step
 * in list order, so a row index is also a list index. ModelToView fills a row's value and format
 * columns from the copy. Selecting a row puts its value in the text box, and Set parses that text,
 * stores it in the copy and redraws the row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using ELRITRA;

namespace CubeTapeManager3.Dialogs
{
	/// <summary>
	/// Modal dialog that shows a task's name, template and the raw ushort customisation of every
	/// step, and lets the values be edited one by one.
	/// </summary>
	public class WorkflowTaskDetail : Form
	{
		#region Initialization

		/// <summary>
		/// The dialog works on a copy of the customisation list. On OK each entry of the task's own
		/// list is replaced at the same index (same key, edited value), so the task object the
		/// caller holds is the one that changes; Cancel leaves it untouched.
		/// </summary>
		public static DialogResult ChangeWorkflowTaskDetail( ref WorkflowTask task, List<DataFormatDefinition> dfd_list )
		{
			using ( WorkflowTaskDetail f = new WorkflowTaskDetail( task, dfd_list ))
			{
				DialogResult r = f.ShowDialog();
				if ( r == DialogResult.OK )
				{
					// Rows and copy share the task's order and count, so the copy's entry at idx
					// holds the edited value for the task's step at idx; keys come from the task.
					for ( int idx = 0; idx < task.Customisations.Count; idx++ )
						task.Customisations[idx] = new KeyValuePair<WorkflowStep.Step,ushort>( task.Customisations[idx].Key, f._Customisations[idx].Value );
				}
				return r;
			}
		}

		private WorkflowTaskDetail( WorkflowTask task, List<DataFormatDefinition> dfd_list )
		{
			InitializeComponent();

			_DataFormatDefinitions = dfd_list;
			// KeyValuePair is a struct, so the new list holds copies, and edits never touch
			// task.Customisations before OK.
			_Customisations = new List<KeyValuePair<WorkflowStep.Step,ushort>>( task.Customisations );

			NameLabel.Text = string.Format( "{0}   (ID {1})", task.Name, task.ID );
			// Shows the template number with two digits and then its enum name; for example, value
			// 3 shows as "03 - " followed by the name.
			TemplateLabel.Text = string.Format( "{0:00} - {1}", (int) task.TemplateID, task.TemplateID );
			foreach ( KeyValuePair<WorkflowStep.Step,ushort> kvp in _Customisations )
			{
				ListViewItem item = new ListViewItem( new string[] { kvp.Key.ToDescriptionString(), "", "" } );
				StepsListView.Items.Add( item );
				// The row must exist before ModelToView, which fills SubItems 1 and 2 of the row
				// at the given index.
				ModelToView( StepsListView.Items.Count - 1 );
			}
			// No row is selected yet, so Set starts disabled.
			SetButton.Enabled = false;
		}

		private readonly List<KeyValuePair<WorkflowStep.Step,ushort>> _Customisations;
		private readonly List<DataFormatDefinition> _DataFormatDefinitions;

		#endregion

		#region Event Handlers

		private void StepsListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			bool selected = StepsListView.SelectedIndices.Count > 0;
			SetButton.Enabled = selected;
			// MultiSelect is false, so SelectedIndices[0] is the only selected row.
			ValueTextBox.Text = selected ? string.Format( "0x{0:X4}", _Customisations[StepsListView.SelectedIndices[0]].Value ) : "";
		}

		/// <summary>
		/// Takes decimal or 0x-prefixed hex; anything that is not a ushort is refused.
		/// </summary>
		private void SetButton_Click( object sender, EventArgs e )
		{
			if ( StepsListView.SelectedIndices.Count == 0 )
				return;
			int idx = StepsListView.SelectedIndices[0];

			string text = ValueTextBox.Text.Trim();
			ushort value;
			bool ok;
			// NumberStyles.None allows no sign, spaces or separators, and AllowHexSpecifier takes
			// only the digits after the removed 0x. For example, "0x00FF" and "255" both give 255,
			// while "-1" and "70000" fail.
			if ( text.StartsWith( "0x", StringComparison.OrdinalIgnoreCase ))
				ok = ushort.TryParse( text.Substring( 2 ), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value );
			else
				ok = ushort.TryParse( text, NumberStyles.None, CultureInfo.InvariantCulture, out value );
			if ( !ok )
			{
				MessageBox.Show( string.Format( "'{0}' is not a valid value.\nEnter 0 to 65535, or 0x0000 to 0xFFFF.", text ), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				ValueTextBox.Focus();
				ValueTextBox.SelectAll();
				return;
			}

			// Only the copy changes here; the task gets the value when OK is pressed.
			_Customisations[idx] = new KeyValuePair<WorkflowStep.Step,ushort>( _Customisations[idx].Key, value );
			ModelToView( idx );
			// Rewrites the box in hex form; for example, "255" becomes 0x00FF.
			ValueTextBox.Text = string.Format( "0x{0:X4}", value );
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// A value with OutputDataSetMask names a data format by its low byte; 0xFFFF is the
		/// "step off" value (as in ConfigureWorkflow) and is never read as a format reference.
		/// </summary>
		private void ModelToView( int idx )
		{
			ushort value = _Customisations[idx].Value;
			string refers = "";
			// Every bit of OutputDataSetMask must be set, not just one; the ID is the part under
			// ProgramIDMask, cast to byte.
			if ( value != WorkflowStep.ScanCountMask && ( value & WorkflowStep.OutputDataSetMask ) == WorkflowStep.OutputDataSetMask )
			{
				byte id = (byte) ( value & WorkflowStep.ProgramIDMask );
				// Find returns null when no format has that ID, and the row then says so instead
				// of failing.
				DataFormatDefinition dfd = _DataFormatDefinitions.Find( item => item.ID == id );
				refers = dfd != null
					? string.Format( "Format {0}: {1}", id, dfd.FormatToString() )
					: string.Format( "Format {0}: (no such format)", id );
			}
			// SubItems 1 and 2 exist because the constructor creates each row with three texts.
			ListViewItem item_view = StepsListView.Items[idx];
			item_view.SubItems[1].Text = string.Format( "0x{0:X4}", value );
			item_view.SubItems[2].Text = refers;
		}

		#endregion

		#region Auto-Generated Code

		/// <summary>
		/// Details view with full-row, single selection makes a click pick one step; HideSelection
		/// false keeps the selected row visible while the value box has focus.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.NameLabel = new Label();
			this.label2 = new Label();
			this.TemplateLabel = new Label();
			this.StepsListView = new ListView();
			this.StepColumnHeader = new ColumnHeader();
			this.HexColumnHeader = new ColumnHeader();
			this.RefersColumnHeader = new ColumnHeader();
			this.label3 = new Label();
			this.ValueTextBox = new TextBox();
			this.SetButton = new Button();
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
			this.label1.Text = "Name:";
			// 
			// NameLabel
			// 
			this.NameLabel.Location = new Point(78, 12);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new Size(200, 13);
			this.NameLabel.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new Point(300, 12);
			this.label2.Name = "label2";
			this.label2.Size = new Size(60, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Template:";
			// 
			// TemplateLabel
			// 
			this.TemplateLabel.Location = new Point(366, 12);
			this.TemplateLabel.Name = "TemplateLabel";
			this.TemplateLabel.Size = new Size(200, 13);
			this.TemplateLabel.TabIndex = 3;
			// 
			// StepColumnHeader
			// 
			this.StepColumnHeader.Text = "Step";
			this.StepColumnHeader.Width = 190;
			// 
			// HexColumnHeader
			// 
			this.HexColumnHeader.Text = "Value";
			this.HexColumnHeader.Width = 64;
			// 
			// RefersColumnHeader
			// 
			this.RefersColumnHeader.Text = "Data Format";
			this.RefersColumnHeader.Width = 390;
			// 
			// StepsListView
			// 
			this.StepsListView.Columns.AddRange(new ColumnHeader[] {
			this.StepColumnHeader,
			this.HexColumnHeader,
			this.RefersColumnHeader});
			this.StepsListView.FullRowSelect = true;
			this.StepsListView.GridLines = true;
			this.StepsListView.HideSelection = false;
			this.StepsListView.Location = new Point(12, 36);
			this.StepsListView.MultiSelect = false;
			this.StepsListView.Name = "StepsListView";
			this.StepsListView.Size = new Size(660, 290);
			this.StepsListView.TabIndex = 4;
			this.StepsListView.UseCompatibleStateImageBehavior = false;
			this.StepsListView.View = View.Details;
			this.StepsListView.SelectedIndexChanged += new System.EventHandler(this.StepsListView_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new Point(12, 341);
			this.label3.Name = "label3";
			this.label3.Size = new Size(60, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Value:";
			// 
			// ValueTextBox
			// 
			this.ValueTextBox.Location = new Point(78, 338);
			this.ValueTextBox.Name = "ValueTextBox";
			this.ValueTextBox.Size = new Size(100, 20);
			this.ValueTextBox.TabIndex = 6;
			// 
			// SetButton
			// 
			this.SetButton.Location = new Point(186, 336);
			this.SetButton.Name = "SetButton";
			this.SetButton.Size = new Size(74, 25);
			this.SetButton.TabIndex = 7;
			this.SetButton.Text = "Set";
			this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = DialogResult.OK;
			this.OKButton.Location = new Point(598, 336);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new Size(74, 25);
			this.OKButton.TabIndex = 9;
			this.OKButton.Text = "OK";
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.DialogResult = DialogResult.Cancel;
			this.Cancel_Button.Location = new Point(518, 336);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new Size(74, 25);
			this.Cancel_Button.TabIndex = 8;
			this.Cancel_Button.Text = "Cancel";
			// 
			// WorkflowTaskDetail
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new Size(684, 373);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.NameLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.TemplateLabel);
			this.Controls.Add(this.StepsListView);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ValueTextBox);
			this.Controls.Add(this.SetButton);
			this.Controls.Add(this.Cancel_Button);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WorkflowTaskDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Workflow Task Detail";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private Label label1;
		private Label NameLabel;
		private Label label2;
		private Label TemplateLabel;
		private ListView StepsListView;
		private ColumnHeader StepColumnHeader;
		private ColumnHeader HexColumnHeader;
		private ColumnHeader RefersColumnHeader;
		private Label label3;
		private TextBox ValueTextBox;
		private Button SetButton;
		private Button OKButton;
		private Button Cancel_Button;

		#endregion
	}
}
