using System;
using System.Collections.Generic;
using System.Diagnostics;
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
					for ( int idx = 0; idx < task.Customisations.Count; idx++ )
					{
						KeyValuePair<WorkflowStep.Step,ushort> kvp = task.Customisations[idx];
						ushort value = f._Customisations[idx].Value;
						if ( value == kvp.Value )
							continue;
						Trace.WriteLine( string.Format( "ChangeWorkflowTaskDetail: task:{0}-{1} step:{2} prev value:{3} new value:{4}", task.ID, task.Name, kvp.Key, kvp.Value, value ));
						task.Customisations[idx] = new KeyValuePair<WorkflowStep.Step,ushort>( kvp.Key, value );
					}
				}
				return r;
			}
		}

		private WorkflowTaskDetail( WorkflowTask task, List<DataFormatDefinition> dfd_list )
		{
			InitializeComponent();
			ELRITRA.Convert.UpdateProductName( this.Controls, null );
			this.Text = ELRITRA.Convert.ToProdName( this.Text );

			_DataFormatDefinitions = dfd_list;
			_Customisations = new List<KeyValuePair<WorkflowStep.Step,ushort>>( task.Customisations );

			NameLabel.Text = string.Format( "{0}   (ID {1})", task.Name, task.ID );
			TemplateLabel.Text = string.Format( "{0:00} - {1}", (int) task.TemplateID, task.TemplateID );
			foreach ( KeyValuePair<WorkflowStep.Step,ushort> kvp in _Customisations )
			{
				ListViewItem item = new ListViewItem( new string[] { kvp.Key.ToDescriptionString(), "", "", "" } );
				StepsListView.Items.Add( item );
				ModelToView( StepsListView.Items.Count - 1 );
			}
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

			_Customisations[idx] = new KeyValuePair<WorkflowStep.Step,ushort>( _Customisations[idx].Key, value );
			ModelToView( idx );
			ValueTextBox.Text = string.Format( "0x{0:X4}", value );
		}

		/// <summary>
		/// While the value box has the focus, Enter sets the value instead of closing the dialog.
		/// </summary>
		private void ValueTextBox_Enter( object sender, EventArgs e )
		{
			this.AcceptButton = SetButton;
		}

		private void ValueTextBox_Leave( object sender, EventArgs e )
		{
			this.AcceptButton = OKButton;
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
			if ( value != WorkflowStep.ScanCountMask && ( value & WorkflowStep.OutputDataSetMask ) == WorkflowStep.OutputDataSetMask )
			{
				byte id = (byte) ( value & WorkflowStep.ProgramIDMask );
				DataFormatDefinition dfd = _DataFormatDefinitions.Find( item => item.ID == id );
				refers = dfd != null
					? string.Format( "Format {0}: {1}", id, dfd.FormatToString() )
					: string.Format( "Format {0}: (no such format)", id );
			}
			ListViewItem item_view = StepsListView.Items[idx];
			item_view.SubItems[1].Text = string.Format( "0x{0:X4}", value );
			item_view.SubItems[2].Text = value.ToString( CultureInfo.InvariantCulture );
			item_view.SubItems[3].Text = refers;
		}

		#endregion

		#region Auto-Generated Code

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.NameLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.TemplateLabel = new System.Windows.Forms.Label();
			this.StepsListView = new System.Windows.Forms.ListView();
			this.StepColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.HexColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.DecimalColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.RefersColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.label3 = new System.Windows.Forms.Label();
			this.ValueTextBox = new System.Windows.Forms.TextBox();
			this.SetButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			this.NameLabel.Location = new System.Drawing.Point(78, 12);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(200, 13);
			this.NameLabel.TabIndex = 1;
			this.label2.Location = new System.Drawing.Point(300, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Template:";
			this.TemplateLabel.Location = new System.Drawing.Point(366, 12);
			this.TemplateLabel.Name = "TemplateLabel";
			this.TemplateLabel.Size = new System.Drawing.Size(200, 13);
			this.TemplateLabel.TabIndex = 3;
			this.StepColumnHeader.Text = "Step";
			this.StepColumnHeader.Width = 190;
			this.HexColumnHeader.Text = "Value";
			this.HexColumnHeader.Width = 64;
			this.DecimalColumnHeader.Text = "Decimal";
			this.DecimalColumnHeader.Width = 60;
			this.RefersColumnHeader.Text = "Data Format";
			this.RefersColumnHeader.Width = 330;
			this.StepsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.StepColumnHeader,
			this.HexColumnHeader,
			this.DecimalColumnHeader,
			this.RefersColumnHeader});
			this.StepsListView.FullRowSelect = true;
			this.StepsListView.GridLines = true;
			this.StepsListView.HideSelection = false;
			this.StepsListView.Location = new System.Drawing.Point(12, 36);
			this.StepsListView.MultiSelect = false;
			this.StepsListView.Name = "StepsListView";
			this.StepsListView.Size = new System.Drawing.Size(660, 290);
			this.StepsListView.TabIndex = 4;
			this.StepsListView.UseCompatibleStateImageBehavior = false;
			this.StepsListView.View = System.Windows.Forms.View.Details;
			this.StepsListView.SelectedIndexChanged += new System.EventHandler(this.StepsListView_SelectedIndexChanged);
			this.label3.Location = new System.Drawing.Point(12, 341);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Value:";
			this.ValueTextBox.Location = new System.Drawing.Point(78, 338);
			this.ValueTextBox.Name = "ValueTextBox";
			this.ValueTextBox.Size = new System.Drawing.Size(100, 20);
			this.ValueTextBox.TabIndex = 6;
			this.ValueTextBox.Enter += new System.EventHandler(this.ValueTextBox_Enter);
			this.ValueTextBox.Leave += new System.EventHandler(this.ValueTextBox_Leave);
			this.SetButton.Location = new System.Drawing.Point(186, 336);
			this.SetButton.Name = "SetButton";
			this.SetButton.Size = new System.Drawing.Size(74, 25);
			this.SetButton.TabIndex = 7;
			this.SetButton.Text = "Set";
			this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(598, 336);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(74, 25);
			this.OKButton.TabIndex = 9;
			this.OKButton.Text = "OK";
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(518, 336);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(74, 25);
			this.Cancel_Button.TabIndex = 8;
			this.Cancel_Button.Text = "Cancel";
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(684, 373);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.label1, this.NameLabel, this.label2, this.TemplateLabel, this.StepsListView, this.label3,
			this.ValueTextBox, this.SetButton, this.Cancel_Button, this.OKButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WorkflowTaskDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Workflow Task Detail";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label TemplateLabel;
		private System.Windows.Forms.ListView StepsListView;
		private System.Windows.Forms.ColumnHeader StepColumnHeader;
		private System.Windows.Forms.ColumnHeader HexColumnHeader;
		private System.Windows.Forms.ColumnHeader DecimalColumnHeader;
		private System.Windows.Forms.ColumnHeader RefersColumnHeader;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox ValueTextBox;
		private System.Windows.Forms.Button SetButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button Cancel_Button;

		#endregion
	}
}
