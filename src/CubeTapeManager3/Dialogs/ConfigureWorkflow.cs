/*
 * A modal WinForms dialog that edits one WorkflowTask, whose steps each carry a ushort
 * customisation code. ConfigureWorkflowTask shows the dialog. Load lists the templates and enables
 * the controls the task's template allows. ModelToView then decodes every step code into
 * checkboxes and numerics, and lists the data format definitions that the steps name. OK, Advanced
 * and Configure each run ViewToModel first: it re-encodes every step from the controls and writes
 * the operator, device and date/time choices into the selected definition's Format. _Task and
 * _DataFormatDefinitions are the state all of these share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace CubeTapeManager3.Dialogs
{
	public class ConfigureWorkflow : Form
	{
		#region Initialization

		/// <summary>
		/// The caller's task is replaced by _Task only when the result is OK, so Cancel leaves the
		/// caller's reference as it was. The using block disposes the form once the result has been
		/// read.
		/// </summary>
		public static DialogResult ConfigureWorkflowTask( ref WorkflowTask task, List<DataFormatDefinition> dfd_list )
		{
			using ( ConfigureWorkflow f = new ConfigureWorkflow( dfd_list ))
			{
				// Must be set before ShowDialog, because the Load handler reads _Task to pick the
				// template and fill the controls.
				f._Task = task;
				DialogResult r = f.ShowDialog();
				if ( r == DialogResult.OK )
				{
					task = f._Task;
				}
				return r;
			}
		}

		private ConfigureWorkflow( List<DataFormatDefinition> dfd_list )
		{
			// InitializeComponent runs first, so the controls and toolTip1 handed to
			// UpdateProductName already exist.
			InitializeComponent();
			ELRITRA.Convert.UpdateProductName( this.Controls, toolTip1 );
			this.Text = ELRITRA.Convert.ToProdName( this.Text );

			_DataFormatDefinitions = dfd_list;
		}

		/// <summary>
		/// The task under edit. It is assigned before ShowDialog, rewritten by ViewToModel, and
		/// handed to the detail dialog by ref.
		/// </summary>
		private WorkflowTask _Task;
		/// <summary>
		/// Every known definition. Step codes refer to an entry by the ID held in their
		/// ProgramIDMask bits, and lookups go through Find on this list.
		/// </summary>
		private readonly List<DataFormatDefinition> _DataFormatDefinitions;

		#endregion

		#region Event Handlers for this dialog
		/// <summary>
		/// Order matters. The template routines force some Checked values, for example Ship ticks
		/// the barcode box. ModelToView runs last, so a value stored in the task wins over a
		/// template default.
		/// </summary>
		private void ConfigureWorkflow_Load( object sender, EventArgs e )
		{
			FillWorkflowTemplates();
			View_EnableControls( _Task.TemplateID );
			ModelToView( _Task );
		}

		private void UpdateHelpText_OnControlEnter( object sender, EventArgs e )
		{
			// toolTip1 is set inactive in the designer, so tips never pop up; their text is only
			// shown in HelpLabel on MouseEnter.
			Control c = (Control) sender;
			HelpLabel.Text = toolTip1.GetToolTip( c );
		}

		private void OKButton_Click( object sender, EventArgs e )
		{
			// OKButton carries DialogResult.OK, so the form closes after this handler. The
			// controls must reach _Task here, before ConfigureWorkflowTask reads it.
			ViewToModel( ref _Task);
		}

		/// <summary>
		/// Commits the current controls first, so the detail dialog works on them. On OK the
		/// controls are reloaded from _Task, so OK here keeps the values edited there.
		/// </summary>
		private void ShowMoreButton_Click( object sender, EventArgs e )
		{
			ViewToModel( ref _Task );
			if ( WorkflowTaskDetail.ChangeWorkflowTaskDetail( ref _Task, _DataFormatDefinitions ) == DialogResult.OK )
			{
				ModelToView( _Task );
			}
		}

		private void WorkflowTemplateComboBox_SelectedValueChanged( object sender, EventArgs e )
		{
			// Returns early when nothing usable is selected, so the cast below is never given
			// null.
			if ( WorkflowTemplateComboBox.SelectedValue == null )
				return;

			WorkflowTemplate.TemplateID template_id = (WorkflowTemplate.TemplateID) WorkflowTemplateComboBox.SelectedValue;

			View_EnableControls( template_id );
		}

		private void ConfigureDataFormatButton_Click( object sender, EventArgs e )
		{
			// With no definition listed, SelectedIndex is -1 and there is nothing to edit.
			if ( DataFormatsComboBox.SelectedIndex == -1 )
				return;

			DataFormatDefinition dfd =(DataFormatDefinition) DataFormatsComboBox.SelectedItem;
			// Commits the three output checkboxes into the definition first, so EditDFD starts
			// from what the user sees. On OK the checkboxes are reloaded from the edited
			// definition.
			CurrentDataFormatDefinition_ViewToModel( dfd );

			if ( EditDataFormat.EditDFD( ref dfd ) == DialogResult.OK )
			{
				CurrentDataFormatDefinition_ModelToView( dfd );
			}
		}

		private void BarcodeCheckBox_CheckedChanged( object sender, EventArgs e )
		{
			// Acts only while the checkbox is enabled. Ship and Consolidate tick a disabled
			// barcode box, and the count control stays disabled there.
			if ( BarcodeCheckBox.Enabled )
			{
				BarcodeNumberLabel.Enabled = BarcodeCheckBox.Checked;
				BarcodeNumberNumeric.Enabled = BarcodeCheckBox.Checked;
			}
		}

		private void EnterQtyCheckBox_CheckedChanged( object sender, EventArgs e )
		{
			// Unlike the barcode handler, this runs whether or not the checkbox is enabled, so a
			// Checked change made by EnterQty_ModelToView also switches the label and numeric.
			CheckBox qty = (CheckBox) sender;
			EnterQtyLabel.Enabled = qty.Checked;
			EnterQtyNumeric.Enabled = qty.Checked;
		}

		private void GetWeightCheckBox_CheckedChanged( object sender, EventArgs e )
		{
			CheckBox weight = (CheckBox) sender;
			GetWeightComboBox.Enabled = weight.Checked;
			// Selecting the first indicator when none is chosen makes GetWeight_ViewToModel store
			// at least 1 (index 0 + 1), never 0.
			if ( GetWeightComboBox.SelectedIndex == -1 )
				GetWeightComboBox.SelectedIndex = 0;
		}
		#endregion

		#region Private Methods

		private void FillWorkflowTemplates()
		{
			// Adds every TemplateID value, then removes the None and MaxWorkflowTemplates values,
			// so only real templates remain.
			Array template_ids = Enum.GetValues( typeof( WorkflowTemplate.TemplateID ));
			for ( int idx = 0; idx < template_ids.Length; idx++ )
			{
				WorkflowTemplateComboBox.Items.Add( template_ids.GetValue( idx ));
			}
			WorkflowTemplateComboBox.Items.Remove( WorkflowTemplate.TemplateID.MaxWorkflowTemplates );
			WorkflowTemplateComboBox.Items.Remove( WorkflowTemplate.TemplateID.None );

			WorkflowTemplateComboBox.SelectedItem = _Task.TemplateID;
			// The template is shown but cannot be changed in this dialog; the designer also hides
			// the combo.
			WorkflowTemplateComboBox.Enabled = false;
		}

		private void View_EnableControls( WorkflowTemplate.TemplateID templateID  )
		{
			// None is not expected here. None, MaxWorkflowTemplates and any other unlisted value
			// fall to the default branch, which disables every choice.
			Trace.Assert( templateID != WorkflowTemplate.TemplateID.None );
			switch ( templateID )
			{
			case WorkflowTemplate.TemplateID.Measure:
				View_EnableControls_Measure();
				break;

			case WorkflowTemplate.TemplateID.Weigh:
				View_EnableControls_Weigh();
				break;

			case WorkflowTemplate.TemplateID.Batch_Upload:
				View_EnableControls_Batch_Upload();
				break;

			case WorkflowTemplate.TemplateID.Ship:
				View_EnableControls_Ship();
				break;

			case WorkflowTemplate.TemplateID.Consolidate:
				View_EnableControls_Consolidate();
				break;

			case WorkflowTemplate.TemplateID.None:
			case WorkflowTemplate.TemplateID.MaxWorkflowTemplates:
			default:
				Trace.WriteLine( string.Format( "View_EnableControls: TemplateID:{0} - UNHANDELED", templateID ));
				View_EnableControls_Default();
				break;
			}
		}

		/// <summary>
		/// The weight controls start hidden in the designer; only the Weigh template calls this.
		/// </summary>
		private void WeightVisible( )
		{
			GetWeightCheckBox.Visible = true;
			GetWeightComboBox.Visible = true;
		}

		private void View_EnableControls_Default()
		{
			// Disables every choice and clears the checks, leaving the barcode count at 1 and the
			// indicator at its first entry.
			BarcodeCheckBox.Enabled = false;
			BarcodeCheckBox.Checked = false;
			BarcodeNumberLabel.Enabled = false;
			BarcodeNumberNumeric.Enabled = false;
			BarcodeNumberNumeric.Value = 1;

			EnterQtyCheckBox.Enabled = false;
			EnterQtyLabel.Enabled = false;
			EnterQtyNumeric.Enabled = false;

			GetWeightCheckBox.Enabled = false;
			GetWeightComboBox.Enabled = false;
			GetWeightComboBox.SelectedIndex = 0;

			DimensionMeasureCheckBox.Enabled = false;
			DimensionMeasureCheckBox.Checked = false;

			VolumeCheckBox.Enabled = false;
			VolumeCheckBox.Checked = false;

			DimWeightCheckBox.Enabled = false;
			DimWeightCheckBox.Checked = false;

			OnLineRadioButton.Enabled = false;
			OnLineRadioButton.Checked = false;
			BatchModeRadioButton.Enabled = false;
			BatchModeRadioButton.Checked = false;

			OperatorIDCheckBox.Enabled = false;
			DeviceIDCheckBox.Enabled = false;
			DateTimeOutputCheckBox.Enabled = false;
		}

		private void View_EnableControls_Measure()
		{
			// Measure only sets Enabled. Checked values are left for ModelToView, and the
			// dependent count and quantity controls wait for their checkbox handlers.
			BarcodeCheckBox.Enabled = true;
			BarcodeNumberLabel.Enabled = false;
			BarcodeNumberNumeric.Enabled = false;

			EnterQtyCheckBox.Enabled = true;
			EnterQtyLabel.Enabled = false;
			EnterQtyNumeric.Enabled = false;

			GetWeightCheckBox.Enabled = false;
			GetWeightComboBox.Enabled = false;

			DimensionMeasureCheckBox.Enabled = true;

			VolumeCheckBox.Enabled = true;

			DimWeightCheckBox.Enabled = true;

			OnLineRadioButton.Enabled = true;
			BatchModeRadioButton.Enabled = true;

			OperatorIDCheckBox.Enabled = true;
			DeviceIDCheckBox.Enabled = true;
			DateTimeOutputCheckBox.Enabled = true;
		}

		private void View_EnableControls_Weigh()
		{
			// Weigh shows and enables the weight checkbox. Only batch mode is offered, and device
			// ID and date/time are locked.
			BarcodeCheckBox.Enabled = true;
			BarcodeNumberLabel.Enabled = false;
			BarcodeNumberNumeric.Enabled = false;
			BarcodeNumberNumeric.Value = 1;

			EnterQtyCheckBox.Enabled = false;
			EnterQtyLabel.Enabled = false;
			EnterQtyNumeric.Enabled = false;

			WeightVisible();
			GetWeightCheckBox.Enabled = true;
			GetWeightComboBox.Enabled = false;

			DimensionMeasureCheckBox.Enabled = true;

			VolumeCheckBox.Enabled = true;

			DimWeightCheckBox.Enabled = true;

			OnLineRadioButton.Enabled = false;
			BatchModeRadioButton.Enabled = true;

			OperatorIDCheckBox.Enabled = true;
			DeviceIDCheckBox.Enabled = false;
			DateTimeOutputCheckBox.Enabled = false;
		}

		private void View_EnableControls_Batch_Upload()
		{
			// Batch upload collects nothing itself: every collection box is cleared and locked,
			// and on-line mode is forced.
			BarcodeCheckBox.Enabled = false;
			BarcodeCheckBox.Checked = false;
			BarcodeNumberLabel.Enabled = false;
			BarcodeNumberNumeric.Enabled = false;
			BarcodeNumberNumeric.Value = 1;

			EnterQtyCheckBox.Enabled = false;
			EnterQtyLabel.Enabled = false;
			EnterQtyNumeric.Enabled = false;

			GetWeightCheckBox.Enabled = false;
			GetWeightComboBox.Enabled = false;
			GetWeightComboBox.SelectedIndex = 0;

			DimensionMeasureCheckBox.Enabled = false;
			DimensionMeasureCheckBox.Checked = false;

			VolumeCheckBox.Enabled = false;
			VolumeCheckBox.Checked = false;

			DimWeightCheckBox.Enabled = false;
			DimWeightCheckBox.Checked = false;

			OnLineRadioButton.Enabled = true;
			OnLineRadioButton.Checked = true;
			BatchModeRadioButton.Enabled = false;
			BatchModeRadioButton.Checked = false;

			OperatorIDCheckBox.Enabled = false;
			DeviceIDCheckBox.Enabled = true;
			DateTimeOutputCheckBox.Enabled = true;
		}

		private void View_EnableControls_Ship()
		{
			// Ship forces barcode scanning and dimension measuring on and locks both. It also
			// forces on-line mode and locks all three output boxes.
			BarcodeCheckBox.Enabled = false;
			BarcodeCheckBox.Checked = true;
			BarcodeNumberLabel.Enabled = false;
			BarcodeNumberNumeric.Enabled = false;
			BarcodeNumberNumeric.Value = 1;

			EnterQtyCheckBox.Enabled = false;
			EnterQtyLabel.Enabled = false;
			EnterQtyNumeric.Enabled = false;

			GetWeightCheckBox.Enabled = false;
			GetWeightComboBox.Enabled = false;

			DimensionMeasureCheckBox.Checked = true;
			DimensionMeasureCheckBox.Enabled = false;

			VolumeCheckBox.Enabled = false;
			VolumeCheckBox.Checked = false;

			DimWeightCheckBox.Enabled = false;
			DimWeightCheckBox.Checked = false;

			OnLineRadioButton.Enabled = true;
			OnLineRadioButton.Checked = true;
			BatchModeRadioButton.Enabled = false;

			OperatorIDCheckBox.Enabled = false;
			DeviceIDCheckBox.Enabled = false;
			DateTimeOutputCheckBox.Enabled = false;
		}

		private void View_EnableControls_Consolidate()
		{
			// Consolidate forces barcode and dimension measuring on and selects batch mode. The
			// piece-count limit is enabled even though its checkbox is locked.
			BarcodeCheckBox.Enabled = false;
			BarcodeCheckBox.Checked = true;
			BarcodeNumberLabel.Enabled = false;
			BarcodeNumberNumeric.Enabled = false;
			BarcodeNumberNumeric.Value = 1;

			EnterQtyCheckBox.Enabled = false;
			EnterQtyLabel.Enabled = true;
			EnterQtyNumeric.Enabled = true;

			GetWeightCheckBox.Enabled = false;
			GetWeightComboBox.Enabled = false;
			// Index -1 leaves no indicator selected; GetWeightCheckBox is locked, so its handler
			// cannot pick one.
			GetWeightComboBox.SelectedIndex = -1;

			DimensionMeasureCheckBox.Enabled = false;
			DimensionMeasureCheckBox.Checked = true;

			VolumeCheckBox.Enabled = false;
			VolumeCheckBox.Checked = false;

			DimWeightCheckBox.Enabled = false;
			DimWeightCheckBox.Checked = false;

			OnLineRadioButton.Enabled = true;
			OnLineRadioButton.Checked = false;
			BatchModeRadioButton.Enabled = true;
			BatchModeRadioButton.Checked = true;

			OperatorIDCheckBox.Enabled = true;
			OperatorIDCheckBox.Checked = false;

			DeviceIDCheckBox.Enabled = false;
			DeviceIDCheckBox.Checked = false;

			DateTimeOutputCheckBox.Enabled = false;
			DateTimeOutputCheckBox.Checked = false;
		}

		private void ModelToView(WorkflowTask task )
		{
			Trace.WriteLine( string.Format( "ModelToView: task:{0}-{1}", task.ID, task.Name ));
			Trace.Indent();

			// ModelToView runs again after the Advanced dialog, so the list is cleared first;
			// otherwise each definition would appear twice.
			DataFormatsComboBox.Items.Clear();
			// The name comes from _Task; every caller passes _Task as task.
			WorkflowNameTextBox.Text = _Task.Name;

			// Several steps write the same controls. BarcodeCheckBox is set by BarcodeRead,
			// ScanMeasure and GetMAWB, and the mode radio buttons by the record and DRAVARIO steps.
			// The last such step in Customisations decides what is shown.
			foreach ( KeyValuePair<WorkflowStep.Step,ushort> kvp in task.Customisations )
			{
				Trace.WriteLine( string.Format( "ModelToView: task:{0}-{1} step:{2} value:{3}", task.ID, task.Name, kvp.Key, kvp.Value ));
				Trace.Indent();

				// Runs for every step before the switch, so a step with no case of its own can
				// still add a definition.
				ModelToView_AddDataFormatDefinition( kvp );

				switch ( kvp.Key )
				{
				case WorkflowStep.Step.BarcodeRead:
					BarcodeRead_ModelToView( kvp );
					break;

				case WorkflowStep.Step.ScanMeasure:
					ScanMeasure_ModelToView( kvp );
					break;

				case WorkflowStep.Step.LengthMeasure:
					DimensionMeasure_ModelToView( kvp );
					break;

				case WorkflowStep.Step.DimensionsReview:
					DimensionsReview_ModelToView( kvp );
					break;

				case WorkflowStep.Step.EnterQty:
					EnterQty_ModelToView( kvp );
					break;

				case WorkflowStep.Step.GetWeight:
					GetWeight_ModelToView( kvp );
					break;

				case WorkflowStep.Step.RecordComplete:
					RecordComplete_ModelToView( kvp );
					break;

				case WorkflowStep.Step.RecordHdrOutput:
					RecordOutput_ModelToView( kvp );
					break;

				case WorkflowStep.Step.RecordOutput:
					RecordOutput_ModelToView( kvp );
					break;

				case WorkflowStep.Step.SendFormatted:
					RecordOutput_ModelToView( kvp );
					break;

				case WorkflowStep.Step.OperatorID:
					OperatorID_ModelToView( kvp );
					break;

				case WorkflowStep.Step.GetMAWB:
					GetMAWB_ModelToView( kvp );
					break;

				case WorkflowStep.Step.DRAVARIOBarcodeRead:
					DRAVARIO_ModelToView( kvp );
					break;

				case WorkflowStep.Step.DRAVARIOBarcodeDisplay:
					DRAVARIO_ModelToView( kvp );
					break;

				case WorkflowStep.Step.DRAVARIOVerify:
					DRAVARIO_ModelToView( kvp );
					break;

				default:
					Trace.WriteLine( string.Format( "ModelToView: task:{0}-{1} step:{2} value:{3} - UNHANDLED", task.ID, task.Name, kvp.Key, kvp.Value ));
					break;
				}
				Trace.Unindent();
			}
			Trace.Unindent();

			// Runs after the loop, so when any definition is listed, the operator, device and
			// date/time boxes reflect the first definition's Format. This replaces whatever
			// OperatorID_ModelToView set.
			if ( DataFormatsComboBox.Items.Count > 0 )
			{
				DataFormatsComboBox.SelectedIndex = 0;
				DataFormatDefinition dfd = (DataFormatDefinition) DataFormatsComboBox.SelectedItem;
				CurrentDataFormatDefinition_ModelToView( dfd );
			}
		}

		private void BarcodeRead_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.BarcodeRead );

			// ScanCountMask means scanning is off. Any other value is the barcode count, and
			// NumericUpDown throws ArgumentOutOfRangeException for a count outside its range of 1
			// to 3.
			if ( kvp.Value == WorkflowStep.ScanCountMask )
			{
				BarcodeCheckBox.Checked = false;
				BarcodeNumberNumeric.Value = 1;
			}
			else
			{
				BarcodeCheckBox.Checked = true;
				BarcodeNumberNumeric.Value = kvp.Value;
			}
		}

		private void ScanMeasure_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			// When enabled, the count is always shown as 1 and locked, whatever number the stored
			// value holds.
			if ( kvp.Value == WorkflowStep.ScanMeasureMask)
			{
				BarcodeNumberNumeric.Value = 1;
				BarcodeCheckBox.Checked = false;
			}
			else 
			{
				BarcodeCheckBox.Checked = true;
				BarcodeNumberNumeric.Enabled = false;
				BarcodeNumberNumeric.Value = 1;
			}
		}

		private void EnterQty_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.EnterQty );

			// EnterQuantityMask means no prompt. Any other value is the maximum piece count, which
			// must fit the numeric's range of 1 to 10000.
			if ( kvp.Value == WorkflowStep.EnterQuantityMask )
			{
				EnterQtyNumeric.Value = 1;
				EnterQtyCheckBox.Checked = false;
			}
			else
			{
				EnterQtyNumeric.Value = kvp.Value;
				EnterQtyCheckBox.Checked = true;
			}
		}

		private void GetWeight_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.GetWeight );
			// The stored value is the indicator's 1-based position. A value of 2 selects index 1,
			// the second entry, which reverses GetWeight_ViewToModel.
			if ( kvp.Value == WorkflowStep.GetWeightMask )
			{
				GetWeightComboBox.SelectedIndex = -1;
				GetWeightCheckBox.Checked = false;
			}
			else
			{
				GetWeightCheckBox.Checked = true;
				GetWeightComboBox.SelectedIndex = kvp.Value - 1;
			}
		}
		
		private void DimensionMeasure_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.LengthMeasure );

			// Only LengthMeasure is read back. Width and Height are written with the same code by
			// DimensionMeasure_ViewToModel.
			if ( kvp.Value == WorkflowStep.DimensionScanMask )
			{
				DimensionMeasureCheckBox.Checked = false;
				VolumeCheckBox.Checked = false;
				DimWeightCheckBox.Checked = false;
			}
			else
			{
				DimensionMeasureCheckBox.Checked = true;
			}
		}

		private void DimensionsReview_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.DimensionsReview );

			// Each option is a flag tested with all its bits. For example, a value holding the
			// volume and confirm masks but not the dim-weight mask ticks Volume and Confirm and
			// clears Dim Weight.
			if ( kvp.Value == WorkflowStep.DimensionScanMask )
			{
				DimensionMeasureCheckBox.Checked = false;
				VolumeCheckBox.Checked = false;
				DimWeightCheckBox.Checked = false;
			}
			else
			{
				DimensionMeasureCheckBox.Checked = true;
				bool volume_checked = (kvp.Value & WorkflowStep.DimensionMeasureVolumeMask) == WorkflowStep.DimensionMeasureVolumeMask;
				bool dimweight_checked = (kvp.Value & WorkflowStep.DimensionMeasureDimWeightMask) == WorkflowStep.DimensionMeasureDimWeightMask;
				bool confirm_dimensions_checked = (kvp.Value & WorkflowStep.DimensionMeasureConfirmMask) == WorkflowStep.DimensionMeasureConfirmMask;

				VolumeCheckBox.Checked = volume_checked;
				DimWeightCheckBox.Checked = dimweight_checked;
				ConfirmDimensionsCheckBox.Checked = confirm_dimensions_checked;
			}
		}

		private void OperatorID_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			// Any value other than OperatorMask counts as enabled.
			if ( kvp.Value == WorkflowStep.OperatorMask )
			{
				OperatorIDCheckBox.Checked = false;
			}
			else
			{
				OperatorIDCheckBox.Checked = true;
			}
		}

		private void GetMAWB_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.GetMAWB );

			// Only on/off is read back; the count shown is always 1.
			if ( kvp.Value == WorkflowStep.GetMAWBNoScanMask )
			{
				BarcodeCheckBox.Checked = false;
				BarcodeNumberNumeric.Value = 1;
			}
			else
			{
				BarcodeCheckBox.Checked = true;
				BarcodeNumberNumeric.Value = 1;
			}
		}

		private void RecordComplete_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.RecordComplete );
			// Only the batch bit is used here; the definition ID in the same value is picked up by
			// ModelToView_AddDataFormatDefinition.
			Trace.Assert( kvp.Value != WorkflowStep.RecordWeighMeasureReadNoScanMask );

			bool batch_mode_set = (kvp.Value & WorkflowStep.RecordBatchMask) == WorkflowStep.RecordBatchMask;

			BatchModeRadioButton.Checked = batch_mode_set;
			OnLineRadioButton.Checked = !batch_mode_set;
		}

		private void RecordOutput_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.RecordHdrOutput ||
				kvp.Key == WorkflowStep.Step.RecordOutput
				|| kvp.Key == WorkflowStep.Step.RecordOutput
				|| kvp.Key == WorkflowStep.Step.SendFormatted );

			Trace.Assert( kvp.Value != WorkflowStep.RecordWeighMeasureReadNoScanMask );

			// RecordHdrOutput, RecordOutput and SendFormatted share this decoding. Whichever of
			// them comes last in Customisations sets the radio buttons.
			bool batch_mode_set = (kvp.Value & WorkflowStep.RecordBatchMask) == WorkflowStep.RecordBatchMask;

			BatchModeRadioButton.Checked = batch_mode_set;
			OnLineRadioButton.Checked = !batch_mode_set;
		}

		private void DRAVARIO_ModelToView( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.DRAVARIOBarcodeRead ||
				kvp.Key == WorkflowStep.Step.DRAVARIOBarcodeDisplay
				|| kvp.Key == WorkflowStep.Step.DRAVARIOVerify
				);

			Trace.Assert( kvp.Value != WorkflowStep.DRAVARIOScanMask );

			// The DRAVARIO steps use the same batch bit as the record steps.
			bool batch_mode_set = (kvp.Value & WorkflowStep.RecordBatchMask) == WorkflowStep.RecordBatchMask;

			BatchModeRadioButton.Checked = batch_mode_set;
			OnLineRadioButton.Checked = !batch_mode_set;
		}


		private void ModelToView_AddDataFormatDefinition( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			// A step names a definition when every bit of OutputDataSetMask is set and the value
			// is not ScanCountMask. The ID is the ProgramIDMask bits, cast to byte. Two steps
			// naming the same ID add the same definition twice.
			if ( kvp.Value != WorkflowStep.ScanCountMask && (kvp.Value & WorkflowStep.OutputDataSetMask) == WorkflowStep.OutputDataSetMask )
			{
				byte id = (byte) (kvp.Value & WorkflowStep.ProgramIDMask);
				DataFormatDefinition dfd = _DataFormatDefinitions.Find(item => item.ID == id );
				Trace.Assert( dfd != null );
				Trace.WriteLine( string.Format( "ModelToView: Add Data Format:step:{0} dfd:{1}", kvp.Key, id ));
				DataFormatsComboBox.Items.Add( dfd );
			}
		}

		private void CurrentDataFormatDefinition_ModelToView( DataFormatDefinition dfd )
		{
			// The three boxes are cleared first, so a field missing from Format leaves its box
			// unticked.
			OperatorIDCheckBox.Checked = false;
			DeviceIDCheckBox.Checked = false;
			DateTimeOutputCheckBox.Checked = false;

			foreach ( Field f in dfd.Format )
			{
				switch ( f )
				{
				case Field.OperatorID:
					OperatorIDCheckBox.Checked = true;
					break;

				case Field.DeviceID:
					DeviceIDCheckBox.Checked = true;
					break;

				case Field.RTC_Full:
				// Any of the three RTC forms ticks the single date/time box.
				case Field.RTC_Date:
				case Field.RTC_Time:
					DateTimeOutputCheckBox.Checked = true;
					break;

				default:
					break;
				}
			}

			// Removing and reinserting the item at its own index makes the combo redraw the edited
			// definition's text; the selection is then restored.
			int idx = DataFormatsComboBox.SelectedIndex;
			if ( idx != -1 )
			{
				DataFormatsComboBox.Items.RemoveAt( idx );
				DataFormatsComboBox.Items.Insert( idx, dfd );
				DataFormatsComboBox.SelectedIndex = idx;
			}
		}

		private void ViewToModel(ref WorkflowTask task )
		{
			_Task.Name = WorkflowNameTextBox.Text;

			// Walks by index so a changed pair can be replaced in place. Steps are neither added
			// nor removed, and their order is kept.
			for ( int idx = 0; idx < task.Customisations.Count; idx++ )
			{
				ushort customisation_value = 0;
				KeyValuePair<WorkflowStep.Step,ushort> kvp_model =  task.Customisations[idx];

				switch ( kvp_model.Key )
				{
				case WorkflowStep.Step.BarcodeRead:
					customisation_value = BarcodeRead_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.BarcodeDisplay:
					customisation_value = BarcodeDisplay_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.ScanMeasure:
					customisation_value = ScanMeasure_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.LengthMeasure:
				case WorkflowStep.Step.WidthMeasure:
				case WorkflowStep.Step.HeightMeasure:
					customisation_value = DimensionMeasure_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.DimensionsReview:
					customisation_value = DimensionsReview_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.EnterQty:
					customisation_value = EnterQty_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.GetWeight:
					customisation_value = GetWeight_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.RecordComplete:
					customisation_value = RecordComplete_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.RecordUpload:
					customisation_value = RecordOutput_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.RecordHdrOutput:
					customisation_value = RecordOutput_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.RecordOutput:
					customisation_value = RecordOutput_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.SendFormatted:
					customisation_value = RecordOutput_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.OperatorID:
					customisation_value = OperatorID_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.GetMAWB:
					customisation_value = GetMAWB_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.DRAVARIOBarcodeRead:
					customisation_value = DRAVARIO_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.DRAVARIOBarcodeDisplay:
					customisation_value = DRAVARIO_ViewToModel( kvp_model );
					break;

				case WorkflowStep.Step.DRAVARIOVerify:
					customisation_value = DRAVARIO_ViewToModel( kvp_model );
					break;

				default:
					Trace.WriteLine( string.Format( "ViewToModel: task:{0}-{1} step:{2} prev value:{3} - UNHANDLED STEP", task.ID, task.Name, kvp_model.Key, kvp_model.Value ));
					break;

				}

				Trace.WriteLine( string.Format( "ViewToModel: task:{0}-{1} step:{2} prev value:{3} new value:{4}", task.ID, task.Name, kvp_model.Key, kvp_model.Value, customisation_value ));
				// KeyValuePair is immutable, so a new value is stored by replacing the pair at the
				// same index. A value that did not change is left as it is.
				if ( customisation_value != kvp_model.Value )
				{
					KeyValuePair<WorkflowStep.Step,ushort> new_kvp = new KeyValuePair<WorkflowStep.Step, ushort>( kvp_model.Key, customisation_value );
					task.Customisations.RemoveAt( idx );
					task.Customisations.Insert( idx, new_kvp );
				}
			}

			// After the steps, the selected definition receives the operator, device and date/time
			// choices.
			if ( DataFormatsComboBox.SelectedIndex != -1 )
			{
				DataFormatDefinition dfd = (DataFormatDefinition) DataFormatsComboBox.SelectedItem;
				CurrentDataFormatDefinition_ViewToModel( dfd );
			}
		}
		private ushort BarcodeRead_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			// Off stores ScanCountMask; on stores the count (1 to 3), the reverse of
			// BarcodeRead_ModelToView.
			ushort customisation_value = WorkflowStep.ScanCountMask;
			if ( BarcodeCheckBox.Checked )
			{
				customisation_value = (ushort) BarcodeNumberNumeric.Value;
			}
			return customisation_value;
		}

		private ushort BarcodeDisplay_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			// Here any bit of OutputDataSetMask counts as naming a definition, whereas
			// ModelToView_AddDataFormatDefinition needs all of them.
			bool dfd_id_set = (kvp.Value & WorkflowStep.OutputDataSetMask) != 0;
			ushort customisation_value = 0;

			// Scanning off returns ScanCountMask at once, without any definition ID or batch bit.
			if ( !BarcodeCheckBox.Checked )
				return WorkflowStep.ScanCountMask;

			if ( kvp.Value == WorkflowStep.ScanCountMask )
				dfd_id_set = false;

			if ( BatchModeRadioButton.Checked )
			{
				customisation_value |= WorkflowStep.RecordBatchMask;
			}

			if ( dfd_id_set )
			{
				// The definition ID is taken from the old value and looked up. It is ORed back
				// unchanged with OutputDataSetMask and the batch bit, so the link to the
				// definition survives the edit.
				byte dfd_id = (byte) (kvp.Value & WorkflowStep.ProgramIDMask);
				customisation_value |= WorkflowStep.OutputDataSetMask;
				DataFormatDefinition dfd = _DataFormatDefinitions.Find(item => item.ID == dfd_id );
				Trace.Assert( dfd != null );
				Trace.Assert( dfd_id == dfd.ID );
				customisation_value |= dfd.ID;
			}
			else 
			{
				// With no definition named, the result is the barcode count alone.
				customisation_value = (ushort) BarcodeNumberNumeric.Value;
			}
			return customisation_value;
		}

		private ushort ScanMeasure_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			// Same scheme as BarcodeRead with ScanMeasureMask as the off value.
			// ScanMeasure_ModelToView reads only on/off back.
			ushort customisation_value = WorkflowStep.ScanMeasureMask;
			if ( BarcodeCheckBox.Checked )
			{
				customisation_value = (ushort) BarcodeNumberNumeric.Value;
			}
			return customisation_value;
		}

		private ushort DimensionMeasure_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.LengthMeasure || kvp.Key == WorkflowStep.Step.WidthMeasure || kvp.Key == WorkflowStep.Step.HeightMeasure);
			// Length, Width and Height all get the same code from the one checkbox.
			ushort customisation_value = WorkflowStep.DimensionScanMask;
			if ( DimensionMeasureCheckBox.Checked )
			{
				customisation_value = WorkflowStep.DimensionMeasureEnableMask;
			}

			return customisation_value;
		}

		private ushort DimensionsReview_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.DimensionsReview );
			bool dfd_id_set = (kvp.Value & WorkflowStep.OutputDataSetMask) != 0;
			ushort customisation_value = 0;

			// Unticking dimension measuring returns DimensionScanMask and drops any definition ID
			// the old value held.
			if ( !DimensionMeasureCheckBox.Checked )
			{
				customisation_value = WorkflowStep.DimensionScanMask;
				return customisation_value;
			}

			// An old value of DimensionScanMask carries no definition, so none is written back.
			if ( kvp.Value == WorkflowStep.DimensionScanMask )
				dfd_id_set = false;

			if ( VolumeCheckBox.Checked )
			{
				customisation_value |= WorkflowStep.DimensionMeasureVolumeMask;
			}

			if ( DimWeightCheckBox.Checked )
			{
				customisation_value |= WorkflowStep.DimensionMeasureDimWeightMask;
			}

			if ( ConfirmDimensionsCheckBox.Checked )
			{
				customisation_value |= WorkflowStep.DimensionMeasureConfirmMask;
			}

			if ( dfd_id_set )
			{
				byte dfd_id = (byte) (kvp.Value & WorkflowStep.ProgramIDMask);
				customisation_value |= WorkflowStep.OutputDataSetMask;
				DataFormatDefinition dfd = _DataFormatDefinitions.Find(item => item.ID == dfd_id );
				Trace.Assert( dfd != null );
				Trace.Assert( dfd_id == dfd.ID );
				customisation_value |= dfd.ID;
			}

			return customisation_value;
		}

		private ushort EnterQty_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			// Off stores EnterQuantityMask; on stores the maximum piece count from the numeric.
			ushort customisation_value = WorkflowStep.EnterQuantityMask;

			if ( EnterQtyCheckBox.Checked )
			{
				customisation_value = (ushort) EnterQtyNumeric.Value;
			}
			return customisation_value;
		}

		private ushort GetWeight_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			ushort customisation_value = WorkflowStep.GetWeightMask;

			if ( GetWeightCheckBox.Checked )
			{
				// Index 0 is stored as 1, index 1 as 2. An index of -1 with the box ticked would
				// give 0.
				customisation_value = (ushort) (GetWeightComboBox.SelectedIndex + 1);
			}
			return customisation_value;
		}

		private ushort RecordComplete_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			// The result is the batch bit plus the definition ID kept from the old value; nothing
			// else of the old value survives.
			bool dfd_id_set = (kvp.Value & WorkflowStep.OutputDataSetMask) != 0;
			ushort customisation_value = 0;

			if ( BatchModeRadioButton.Checked )
			{
				customisation_value |= WorkflowStep.RecordBatchMask;
			}

			if ( dfd_id_set )
			{
				byte dfd_id = (byte) (kvp.Value & WorkflowStep.ProgramIDMask);
				customisation_value |= WorkflowStep.OutputDataSetMask;
				DataFormatDefinition dfd = _DataFormatDefinitions.Find(item => item.ID == dfd_id );
				Trace.Assert( dfd != null );
				Trace.Assert( dfd_id == dfd.ID );
				customisation_value |= dfd.ID;
			}

			return customisation_value;
		}

		private ushort RecordOutput_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			bool dfd_id_set = (kvp.Value & WorkflowStep.OutputDataSetMask) != 0;
			ushort customisation_value = 0;

			// Also covers RecordUpload, which ModelToView does not read back.
			Trace.Assert( kvp.Key == WorkflowStep.Step.RecordUpload
				|| kvp.Key == WorkflowStep.Step.RecordHdrOutput
				|| kvp.Key == WorkflowStep.Step.RecordOutput
				|| kvp.Key == WorkflowStep.Step.SendFormatted );

			if ( BatchModeRadioButton.Checked )
			{
				customisation_value |= WorkflowStep.RecordBatchMask;
			}

			if ( dfd_id_set )
			{
				byte dfd_id = (byte) (kvp.Value & WorkflowStep.ProgramIDMask);
				customisation_value |= WorkflowStep.OutputDataSetMask;
				DataFormatDefinition dfd = _DataFormatDefinitions.Find(item => item.ID == dfd_id );
				Trace.Assert( dfd != null );
				Trace.Assert( dfd_id == dfd.ID );
				customisation_value |= dfd.ID;
			}

			return customisation_value;
		}

		private ushort OperatorID_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			Trace.Assert( kvp.Key == WorkflowStep.Step.OperatorID );
			// Only two codes are possible: OperatorMask when unticked, OperatorHasOperatorIDMask
			// when ticked.
			ushort customisation_value = WorkflowStep.OperatorMask;

			if ( OperatorIDCheckBox.Checked )
			{
				customisation_value = WorkflowStep.OperatorHasOperatorIDMask;
			}
			return customisation_value;
		}

		private ushort GetMAWB_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			ushort customisation_value = WorkflowStep.GetMAWBNoScanMask;

			if ( BarcodeCheckBox.Checked )
			{
				// The count is stored, but GetMAWB_ModelToView reads back only on/off.
				customisation_value = (ushort) BarcodeNumberNumeric.Value;
			}
			return customisation_value;
		}

		/// <summary>
		/// DRAVARIO steps are passed through unchanged; this dialog only reads them.
		/// </summary>
		private ushort DRAVARIO_ViewToModel( KeyValuePair<WorkflowStep.Step,ushort> kvp)
		{
			return kvp.Value;
		}

		private void CurrentDataFormatDefinition_ViewToModel( DataFormatDefinition dfd )
		{
			// OperatorID, DeviceID and the RTC fields are each kept as a pair: the field, then one
			// SeparatorComma. New pairs go to the front. Removal takes the field and the separator
			// after it, if one follows (RemoveField). With an empty Format and all three boxes
			// checked, the result is RTC_Full, comma, DeviceID, comma, OperatorID, comma.
			int idx = dfd.Format.FindIndex( (item) => item == Field.OperatorID );
			if ( OperatorIDCheckBox.Checked )
			{
				if ( idx == -1 )
				{
					dfd.Format.Insert( 0, Field.OperatorID );
					dfd.Format.Insert( 1, Field.SeparatorComma );
				}
			}
			else
			{
				if ( idx != -1 )
				{
					RemoveField( dfd.Format, idx );
				}
			}

			idx = dfd.Format.FindIndex( (item ) => item == Field.DeviceID );
			if ( DeviceIDCheckBox.Checked )
			{
				if ( idx == -1 )
				{
					dfd.Format.Insert( 0, Field.DeviceID );
					dfd.Format.Insert( 1, Field.SeparatorComma );
				}
			}
			else
			{
				if ( idx != -1 )
				{
					RemoveField( dfd.Format, idx );
				}
			}

			// Date/time counts as present when any RTC form is in Format; RTC_Full is added only
			// when none is.
			if ( DateTimeOutputCheckBox.Checked )
			{
				idx = dfd.Format.FindIndex( (item) => item == Field.RTC_Full ); 
				if ( idx == -1 )
				{ 
					idx = dfd.Format.FindIndex( (item) => item == Field.RTC_Date ); 
					if ( idx == -1 )
					{ 
						idx = dfd.Format.FindIndex( (item) => item == Field.RTC_Time ); 
						if ( idx == -1 )
						{ 
							dfd.Format.Insert( 0, Field.RTC_Full );
							dfd.Format.Insert( 1, Field.SeparatorComma );
						}
					}
				}
			}
			else
			{
				// FindIndex returns the first match, so each RTC form loses only its first
				// occurrence, together with the separator after it.
				idx = dfd.Format.FindIndex( (item) => item == Field.RTC_Full ); 
				if ( idx != -1 )
				{
					RemoveField( dfd.Format, idx );
				}
				idx = dfd.Format.FindIndex( (item) => item == Field.RTC_Date ); 
				if ( idx != -1 )
				{
					RemoveField( dfd.Format, idx );
				}
				idx = dfd.Format.FindIndex( (item) => item == Field.RTC_Time ); 
				if ( idx != -1 )
				{
					RemoveField( dfd.Format, idx );
				}
			}

			// Redraws the edited definition in the combo, as
			// CurrentDataFormatDefinition_ModelToView does.
			idx = DataFormatsComboBox.SelectedIndex;
			if ( idx != -1 )
			{
				DataFormatsComboBox.Items.RemoveAt( idx );
				DataFormatsComboBox.Items.Insert( idx, dfd );
				DataFormatsComboBox.SelectedIndex = idx;
			}
		}

		/// <summary>
		/// Removes the field at idx and the separator after it; an entry that is not a separator
		/// (a data field or the user's own text) stays.
		/// </summary>
		private static void RemoveField( List<Field> format, int idx )
		{
			// Only values strictly between SeparatorFirst and SeparatorCustom count as separators,
			// and a field at the end of the list is removed alone. For [OperatorID,
			// SeparatorComma, DeviceID] at index 0, two entries go and DeviceID stays.
			bool separator = idx + 1 < format.Count && format[idx + 1] > Field.SeparatorFirst && format[idx + 1] < Field.SeparatorCustom;
			format.RemoveRange( idx, separator ? 2 : 1 );
		}

		#endregion

		#region Dispose & Auto-Gen Code

		/// <summary>
		/// components holds toolTip1, which the designer creates with the container; the controls
		/// themselves are disposed by the base Form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Created by InitializeComponent as the container for toolTip1.
		/// </summary>
		private IContainer components;

		#region Auto-Generated Code

		/// <summary>
		/// Designer layout. OK and Cancel carry dialog results and close the form. Barcode count
		/// ranges 1 to 3 (default 3), piece count 1 to 10000 (default 10), and the name is limited
		/// to 14 characters. The template selector and weight controls start hidden, and the Load
		/// and change handlers are attached here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureWorkflow));
			this.label40 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.DimWeightCheckBox = new System.Windows.Forms.CheckBox();
			this.VolumeCheckBox = new System.Windows.Forms.CheckBox();
			this.DimensionMeasureCheckBox = new System.Windows.Forms.CheckBox();
			this.GetWeightComboBox = new System.Windows.Forms.ComboBox();
			this.GetWeightCheckBox = new System.Windows.Forms.CheckBox();
			this.EnterQtyCheckBox = new System.Windows.Forms.CheckBox();
			this.EnterQtyNumeric = new System.Windows.Forms.NumericUpDown();
			this.EnterQtyLabel = new System.Windows.Forms.Label();
			this.BarcodeCheckBox = new System.Windows.Forms.CheckBox();
			this.BarcodeNumberNumeric = new System.Windows.Forms.NumericUpDown();
			this.BarcodeNumberLabel = new System.Windows.Forms.Label();
			this.HelpLabel = new System.Windows.Forms.Label();
			this.WorkflowTemplateComboBox = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.BatchModeRadioButton = new System.Windows.Forms.RadioButton();
			this.OnLineRadioButton = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ConfigureFormatButton = new System.Windows.Forms.Button();
			this.DateTimeOutputCheckBox = new System.Windows.Forms.CheckBox();
			this.DeviceIDCheckBox = new System.Windows.Forms.CheckBox();
			this.OperatorIDCheckBox = new System.Windows.Forms.CheckBox();
			this.DataFormatsComboBox = new System.Windows.Forms.ComboBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.WorkflowNameTextBox = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.ShowMoreButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ConfirmDimensionsCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.EnterQtyNumeric)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BarcodeNumberNumeric)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label40
			// 
			this.label40.Image = ((System.Drawing.Image)(resources.GetObject("label40.Image")));
			this.label40.Location = new System.Drawing.Point(9, 4);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(48, 48);
			this.label40.TabIndex = 62;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(200)))), ((int)(((byte)(2)))));
			this.label1.Location = new System.Drawing.Point(76, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(219, 24);
			this.label1.TabIndex = 125;
			this.label1.Text = "Configure Workflow Task";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(755, 373);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(74, 25);
			this.OKButton.TabIndex = 117;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(675, 373);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(74, 25);
			this.Cancel_Button.TabIndex = 116;
			this.Cancel_Button.Text = "Cancel";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.DimWeightCheckBox);
			this.groupBox1.Controls.Add(this.VolumeCheckBox);
			this.groupBox1.Controls.Add(this.DimensionMeasureCheckBox);
			this.groupBox1.Controls.Add(this.GetWeightComboBox);
			this.groupBox1.Controls.Add(this.GetWeightCheckBox);
			this.groupBox1.Controls.Add(this.EnterQtyCheckBox);
			this.groupBox1.Controls.Add(this.EnterQtyNumeric);
			this.groupBox1.Controls.Add(this.EnterQtyLabel);
			this.groupBox1.Controls.Add(this.BarcodeCheckBox);
			this.groupBox1.Controls.Add(this.BarcodeNumberNumeric);
			this.groupBox1.Controls.Add(this.BarcodeNumberLabel);
			this.groupBox1.Location = new System.Drawing.Point(12, 64);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(399, 257);
			this.groupBox1.TabIndex = 127;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select Which Data will be Collected";
			// 
			// DimWeightCheckBox
			// 
			this.DimWeightCheckBox.Location = new System.Drawing.Point(16, 169);
			this.DimWeightCheckBox.Name = "DimWeightCheckBox";
			this.DimWeightCheckBox.Size = new System.Drawing.Size(377, 17);
			this.DimWeightCheckBox.TabIndex = 180;
			this.DimWeightCheckBox.Tag = "EnableSounder";
			this.DimWeightCheckBox.Text = "Calculate & Display Dimension Weight";
			this.toolTip1.SetToolTip(this.DimWeightCheckBox, "Calculates the dimensional weight of the item.\r\nThis is calculated using the weig" +
        "ht and the dimensional weight value programmed into the [ProductName] device. ");
			this.DimWeightCheckBox.UseMnemonic = false;
			this.DimWeightCheckBox.UseVisualStyleBackColor = true;
			this.DimWeightCheckBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// VolumeCheckBox
			// 
			this.VolumeCheckBox.Location = new System.Drawing.Point(16, 146);
			this.VolumeCheckBox.Name = "VolumeCheckBox";
			this.VolumeCheckBox.Size = new System.Drawing.Size(357, 17);
			this.VolumeCheckBox.TabIndex = 181;
			this.VolumeCheckBox.Tag = "EnableSounder";
			this.VolumeCheckBox.Text = "Calculate & Display Volume";
			this.toolTip1.SetToolTip(this.VolumeCheckBox, "Calculates the volume of the selected item using the Length, Width and Height from" +
        " the dimension measurements.");
			this.VolumeCheckBox.UseMnemonic = false;
			this.VolumeCheckBox.UseVisualStyleBackColor = true;
			this.VolumeCheckBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// DimensionMeasureCheckBox
			// 
			this.DimensionMeasureCheckBox.Location = new System.Drawing.Point(16, 123);
			this.DimensionMeasureCheckBox.Name = "DimensionMeasureCheckBox";
			this.DimensionMeasureCheckBox.Size = new System.Drawing.Size(357, 17);
			this.DimensionMeasureCheckBox.TabIndex = 179;
			this.DimensionMeasureCheckBox.Tag = "EnableSounder";
			this.DimensionMeasureCheckBox.Text = "Enable Dimension Measurement (Length,Width,Height)";
			this.toolTip1.SetToolTip(this.DimensionMeasureCheckBox, "Promts the user to enter the measurements of the dimensions of the item using the" +
        " Units of Measure on the [ProductName] device.");
			this.DimensionMeasureCheckBox.UseVisualStyleBackColor = true;
			this.DimensionMeasureCheckBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// GetWeightComboBox
			// 
			this.GetWeightComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.GetWeightComboBox.Enabled = false;
			this.GetWeightComboBox.FormattingEnabled = true;
			this.GetWeightComboBox.Items.AddRange(new object[] {
            "MT-SICS0",
            "T31P",
            "Ravas - 3100",
            "AWTX NCI",
            "AWTX SMA",
            "Digitron"});
			this.GetWeightComboBox.Location = new System.Drawing.Point(240, 86);
			this.GetWeightComboBox.Name = "GetWeightComboBox";
			this.GetWeightComboBox.Size = new System.Drawing.Size(133, 21);
			this.GetWeightComboBox.TabIndex = 178;
			this.GetWeightComboBox.Tag = "WeightIndicatorIF";
			this.GetWeightComboBox.Visible = false;
			this.GetWeightComboBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// GetWeightCheckBox
			// 
			this.GetWeightCheckBox.AutoSize = true;
			this.GetWeightCheckBox.Location = new System.Drawing.Point(16, 88);
			this.GetWeightCheckBox.Name = "GetWeightCheckBox";
			this.GetWeightCheckBox.Size = new System.Drawing.Size(218, 17);
			this.GetWeightCheckBox.TabIndex = 177;
			this.GetWeightCheckBox.Tag = "EnableSounder";
			this.GetWeightCheckBox.Text = "Get Weight Using Weight Indicator Type";
			this.toolTip1.SetToolTip(this.GetWeightCheckBox, "Gets the weight of the item using a weight indicator specified. ");
			this.GetWeightCheckBox.UseVisualStyleBackColor = true;
			this.GetWeightCheckBox.Visible = false;
			this.GetWeightCheckBox.CheckedChanged += new System.EventHandler(this.GetWeightCheckBox_CheckedChanged);
			this.GetWeightCheckBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// EnterQtyCheckBox
			// 
			this.EnterQtyCheckBox.AutoSize = true;
			this.EnterQtyCheckBox.Location = new System.Drawing.Point(16, 57);
			this.EnterQtyCheckBox.Name = "EnterQtyCheckBox";
			this.EnterQtyCheckBox.Size = new System.Drawing.Size(134, 17);
			this.EnterQtyCheckBox.TabIndex = 176;
			this.EnterQtyCheckBox.Tag = "EnableSounder";
			this.EnterQtyCheckBox.Text = "Prompt to Enter Pieces";
			this.toolTip1.SetToolTip(this.EnterQtyCheckBox, "Promts the user to enter the number of units.");
			this.EnterQtyCheckBox.UseVisualStyleBackColor = true;
			this.EnterQtyCheckBox.CheckedChanged += new System.EventHandler(this.EnterQtyCheckBox_CheckedChanged);
			this.EnterQtyCheckBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// EnterQtyNumeric
			// 
			this.EnterQtyNumeric.Enabled = false;
			this.EnterQtyNumeric.Location = new System.Drawing.Point(305, 55);
			this.EnterQtyNumeric.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.EnterQtyNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.EnterQtyNumeric.Name = "EnterQtyNumeric";
			this.EnterQtyNumeric.Size = new System.Drawing.Size(68, 20);
			this.EnterQtyNumeric.TabIndex = 175;
			this.EnterQtyNumeric.Tag = "DimWeightFactor";
			this.EnterQtyNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.EnterQtyNumeric.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// EnterQtyLabel
			// 
			this.EnterQtyLabel.AutoSize = true;
			this.EnterQtyLabel.Enabled = false;
			this.EnterQtyLabel.Location = new System.Drawing.Point(192, 59);
			this.EnterQtyLabel.Name = "EnterQtyLabel";
			this.EnterQtyLabel.Size = new System.Drawing.Size(105, 13);
			this.EnterQtyLabel.TabIndex = 174;
			this.EnterQtyLabel.Text = "Maximum Pieces Qty";
			// 
			// BarcodeCheckBox
			// 
			this.BarcodeCheckBox.AutoSize = true;
			this.BarcodeCheckBox.Location = new System.Drawing.Point(16, 30);
			this.BarcodeCheckBox.Name = "BarcodeCheckBox";
			this.BarcodeCheckBox.Size = new System.Drawing.Size(150, 17);
			this.BarcodeCheckBox.TabIndex = 173;
			this.BarcodeCheckBox.Tag = "EnableSounder";
			this.BarcodeCheckBox.Text = "Enable Barcode Scanning";
			this.toolTip1.SetToolTip(this.BarcodeCheckBox, "Enables a barcode scanning screen.");
			this.BarcodeCheckBox.UseVisualStyleBackColor = true;
			this.BarcodeCheckBox.CheckedChanged += new System.EventHandler(this.BarcodeCheckBox_CheckedChanged);
			this.BarcodeCheckBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// BarcodeNumberNumeric
			// 
			this.BarcodeNumberNumeric.Enabled = false;
			this.BarcodeNumberNumeric.Location = new System.Drawing.Point(305, 28);
			this.BarcodeNumberNumeric.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.BarcodeNumberNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.BarcodeNumberNumeric.Name = "BarcodeNumberNumeric";
			this.BarcodeNumberNumeric.Size = new System.Drawing.Size(68, 20);
			this.BarcodeNumberNumeric.TabIndex = 172;
			this.BarcodeNumberNumeric.Tag = "DimWeightFactor";
			this.BarcodeNumberNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.BarcodeNumberNumeric.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			// 
			// BarcodeNumberLabel
			// 
			this.BarcodeNumberLabel.AutoSize = true;
			this.BarcodeNumberLabel.Enabled = false;
			this.BarcodeNumberLabel.Location = new System.Drawing.Point(195, 32);
			this.BarcodeNumberLabel.Name = "BarcodeNumberLabel";
			this.BarcodeNumberLabel.Size = new System.Drawing.Size(104, 13);
			this.BarcodeNumberLabel.TabIndex = 171;
			this.BarcodeNumberLabel.Text = "Number of Barcodes";
			// 
			// HelpLabel
			// 
			this.HelpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.HelpLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.HelpLabel.Location = new System.Drawing.Point(12, 324);
			this.HelpLabel.Name = "HelpLabel";
			this.HelpLabel.Size = new System.Drawing.Size(817, 42);
			this.HelpLabel.TabIndex = 170;
			this.HelpLabel.Text = "This text is a help/instruction information. \r\nAs the cursor is moved form one opt" +
    "ion to then next this area will provide detailed help information onthe selected" +
    " item\r\n";
			// 
			// WorkflowTemplateComboBox
			// 
			this.WorkflowTemplateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.WorkflowTemplateComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.WorkflowTemplateComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.WorkflowTemplateComboBox.FormattingEnabled = true;
			this.WorkflowTemplateComboBox.Location = new System.Drawing.Point(661, 22);
			this.WorkflowTemplateComboBox.Name = "WorkflowTemplateComboBox";
			this.WorkflowTemplateComboBox.Size = new System.Drawing.Size(164, 21);
			this.WorkflowTemplateComboBox.TabIndex = 191;
			this.WorkflowTemplateComboBox.Visible = false;
			this.WorkflowTemplateComboBox.SelectedValueChanged += new System.EventHandler(this.WorkflowTemplateComboBox_SelectedValueChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.ConfirmDimensionsCheckBox);
			this.groupBox2.Controls.Add(this.BatchModeRadioButton);
			this.groupBox2.Controls.Add(this.OnLineRadioButton);
			this.groupBox2.Location = new System.Drawing.Point(427, 64);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(399, 114);
			this.groupBox2.TabIndex = 192;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Specify When the Data will be Output";
			// 
			// BatchModeRadioButton
			// 
			this.BatchModeRadioButton.AutoSize = true;
			this.BatchModeRadioButton.Location = new System.Drawing.Point(17, 46);
			this.BatchModeRadioButton.Name = "BatchModeRadioButton";
			this.BatchModeRadioButton.Size = new System.Drawing.Size(219, 17);
			this.BatchModeRadioButton.TabIndex = 191;
			this.BatchModeRadioButton.TabStop = true;
			this.BatchModeRadioButton.Text = "Batch Mode - Store Data and Send Later";
			this.BatchModeRadioButton.UseVisualStyleBackColor = true;
			// 
			// OnLineRadioButton
			// 
			this.OnLineRadioButton.AutoSize = true;
			this.OnLineRadioButton.Location = new System.Drawing.Point(17, 22);
			this.OnLineRadioButton.Name = "OnLineRadioButton";
			this.OnLineRadioButton.Size = new System.Drawing.Size(210, 17);
			this.OnLineRadioButton.TabIndex = 190;
			this.OnLineRadioButton.TabStop = true;
			this.OnLineRadioButton.Text = "On Line Mode - Send Data Immediately";
			this.OnLineRadioButton.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ConfigureFormatButton);
			this.groupBox3.Controls.Add(this.DateTimeOutputCheckBox);
			this.groupBox3.Controls.Add(this.DeviceIDCheckBox);
			this.groupBox3.Controls.Add(this.OperatorIDCheckBox);
			this.groupBox3.Controls.Add(this.DataFormatsComboBox);
			this.groupBox3.Location = new System.Drawing.Point(426, 184);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(399, 137);
			this.groupBox3.TabIndex = 193;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Specify How the the Data will be Output";
			// 
			// ConfigureFormatButton
			// 
			this.ConfigureFormatButton.Location = new System.Drawing.Point(296, 97);
			this.ConfigureFormatButton.Name = "ConfigureFormatButton";
			this.ConfigureFormatButton.Size = new System.Drawing.Size(80, 23);
			this.ConfigureFormatButton.TabIndex = 187;
			this.ConfigureFormatButton.Text = "Configure";
			this.ConfigureFormatButton.UseVisualStyleBackColor = true;
			this.ConfigureFormatButton.Click += new System.EventHandler(this.ConfigureDataFormatButton_Click);
			// 
			// DateTimeOutputCheckBox
			// 
			this.DateTimeOutputCheckBox.AutoSize = true;
			this.DateTimeOutputCheckBox.Location = new System.Drawing.Point(17, 76);
			this.DateTimeOutputCheckBox.Name = "DateTimeOutputCheckBox";
			this.DateTimeOutputCheckBox.Size = new System.Drawing.Size(194, 17);
			this.DateTimeOutputCheckBox.TabIndex = 184;
			this.DateTimeOutputCheckBox.Tag = "EnableNMI";
			this.DateTimeOutputCheckBox.Text = "Include Time & Date in Data Output";
			this.toolTip1.SetToolTip(this.DateTimeOutputCheckBox, "Sends the current time and date with the data output.\r\nThis is so that the data co" +
        "llected can be organised by date later on.");
			this.DateTimeOutputCheckBox.UseMnemonic = false;
			this.DateTimeOutputCheckBox.UseVisualStyleBackColor = true;
			this.DateTimeOutputCheckBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// DeviceIDCheckBox
			// 
			this.DeviceIDCheckBox.AutoSize = true;
			this.DeviceIDCheckBox.Location = new System.Drawing.Point(17, 53);
			this.DeviceIDCheckBox.Name = "DeviceIDCheckBox";
			this.DeviceIDCheckBox.Size = new System.Drawing.Size(276, 17);
			this.DeviceIDCheckBox.TabIndex = 185;
			this.DeviceIDCheckBox.Tag = "EnableNMI";
			this.DeviceIDCheckBox.Text = "Include [ProductName] Serial Number in Data Output";
			this.toolTip1.SetToolTip(this.DeviceIDCheckBox, "Sends a unique [ProductName] serial number with the data output.\r\nThis is so that" +
        " the [ProductName] used to scan the data can be identified later.");
			this.DeviceIDCheckBox.UseVisualStyleBackColor = true;
			this.DeviceIDCheckBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// OperatorIDCheckBox
			// 
			this.OperatorIDCheckBox.AutoSize = true;
			this.OperatorIDCheckBox.Location = new System.Drawing.Point(17, 35);
			this.OperatorIDCheckBox.Name = "OperatorIDCheckBox";
			this.OperatorIDCheckBox.Size = new System.Drawing.Size(191, 17);
			this.OperatorIDCheckBox.TabIndex = 186;
			this.OperatorIDCheckBox.Tag = "EnableSounder";
			this.OperatorIDCheckBox.Text = "Include Operator ID in Data Output";
			this.toolTip1.SetToolTip(this.OperatorIDCheckBox, "Sends the Operator ID with the data when outputting.\r\nThis is so the operator of " +
        "the device can be identified by the data they have output.");
			this.OperatorIDCheckBox.UseVisualStyleBackColor = true;
			this.OperatorIDCheckBox.MouseEnter += new System.EventHandler(this.UpdateHelpText_OnControlEnter);
			// 
			// DataFormatsComboBox
			// 
			this.DataFormatsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DataFormatsComboBox.DropDownWidth = 800;
			this.DataFormatsComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.DataFormatsComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DataFormatsComboBox.FormattingEnabled = true;
			this.DataFormatsComboBox.Location = new System.Drawing.Point(18, 99);
			this.DataFormatsComboBox.Name = "DataFormatsComboBox";
			this.DataFormatsComboBox.Size = new System.Drawing.Size(272, 21);
			this.DataFormatsComboBox.TabIndex = 191;
			// 
			// toolTip1
			// 
			this.toolTip1.Active = false;
			// 
			// WorkflowNameTextBox
			// 
			this.WorkflowNameTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
			this.WorkflowNameTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(200)))), ((int)(((byte)(2)))));
			this.WorkflowNameTextBox.Location = new System.Drawing.Point(301, 23);
			this.WorkflowNameTextBox.MaxLength = 14;
			this.WorkflowNameTextBox.Name = "WorkflowNameTextBox";
			this.WorkflowNameTextBox.Size = new System.Drawing.Size(265, 20);
			this.WorkflowNameTextBox.TabIndex = 194;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.ForeColor = System.Drawing.Color.Olive;
			this.label16.Location = new System.Drawing.Point(601, 27);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(54, 13);
			this.label16.TabIndex = 195;
			this.label16.Text = "Template:";
			this.label16.Visible = false;
			// 
			// ShowMoreButton
			// 
			this.ShowMoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ShowMoreButton.Location = new System.Drawing.Point(12, 374);
			this.ShowMoreButton.Name = "ShowMoreButton";
			this.ShowMoreButton.Size = new System.Drawing.Size(71, 24);
			this.ShowMoreButton.TabIndex = 197;
			this.ShowMoreButton.Text = "Advanced";
			this.ShowMoreButton.UseVisualStyleBackColor = true;
			this.ShowMoreButton.Click += new System.EventHandler(this.ShowMoreButton_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.panel1.Controls.Add(this.label16);
			this.panel1.Controls.Add(this.WorkflowNameTextBox);
			this.panel1.Controls.Add(this.WorkflowTemplateComboBox);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label40);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(839, 58);
			this.panel1.TabIndex = 198;
			// 
			// ConfirmDimensionsCheckBox
			// 
			this.ConfirmDimensionsCheckBox.AutoSize = true;
			this.ConfirmDimensionsCheckBox.Location = new System.Drawing.Point(17, 86);
			this.ConfirmDimensionsCheckBox.Name = "ConfirmDimensionsCheckBox";
			this.ConfirmDimensionsCheckBox.Size = new System.Drawing.Size(292, 17);
			this.ConfirmDimensionsCheckBox.TabIndex = 192;
			this.ConfirmDimensionsCheckBox.Tag = "EnableSounder";
			this.ConfirmDimensionsCheckBox.Text = "Show \'Confirm Measured Dimensions\' before Proceeding";
			this.toolTip1.SetToolTip(this.ConfirmDimensionsCheckBox, "Sends the Operator ID with the data when outputting.\r\nThis is so the operator of " +
        "the device can be identified by the data they have output.");
			this.ConfirmDimensionsCheckBox.UseVisualStyleBackColor = true;
			// 
			// ConfigureWorkflow
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(839, 405);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.ShowMoreButton);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.Cancel_Button);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.HelpLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigureWorkflow";
			this.Text = "Configure Workflow";
			this.Load += new System.EventHandler(this.ConfigureWorkflow_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.EnterQtyNumeric)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BarcodeNumberNumeric)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
		/// <summary>
		/// label40, label1, label16, the group boxes and panel1 are layout only; the dialog logic
		/// never reads them.
		/// </summary>
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button Cancel_Button;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox DimWeightCheckBox;
		private System.Windows.Forms.CheckBox VolumeCheckBox;
        private System.Windows.Forms.CheckBox DimensionMeasureCheckBox;
        /// <summary>
        /// Its entries are stored by position: the selected index plus one becomes the GetWeight
        /// step code.
        /// </summary>
        private System.Windows.Forms.ComboBox GetWeightComboBox;
		private System.Windows.Forms.CheckBox GetWeightCheckBox;
		private System.Windows.Forms.CheckBox EnterQtyCheckBox;
		private System.Windows.Forms.NumericUpDown EnterQtyNumeric;
		private System.Windows.Forms.Label EnterQtyLabel;
		/// <summary>
		/// Written by the BarcodeRead, ScanMeasure and GetMAWB decoders and read by four encoders,
		/// so one tick drives several steps.
		/// </summary>
		private System.Windows.Forms.CheckBox BarcodeCheckBox;
		private System.Windows.Forms.NumericUpDown BarcodeNumberNumeric;
		private System.Windows.Forms.Label BarcodeNumberLabel;
		private System.Windows.Forms.Label HelpLabel;
		private System.Windows.Forms.ComboBox WorkflowTemplateComboBox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox DateTimeOutputCheckBox;
		private System.Windows.Forms.CheckBox DeviceIDCheckBox;
		private System.Windows.Forms.CheckBox OperatorIDCheckBox;
		private System.Windows.Forms.Button ConfigureFormatButton;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.TextBox WorkflowNameTextBox;
		private System.Windows.Forms.Label label16;
		/// <summary>
		/// Holds the DataFormatDefinition objects that the task's steps name, and the first is
		/// selected after loading. The selected one is what the three output checkboxes read from
		/// and write to.
		/// </summary>
		private System.Windows.Forms.ComboBox DataFormatsComboBox;
		/// <summary>
		/// Batch and OnLine are set as opposite pairs by every decoder, and only Batch is tested by
		/// the encoders.
		/// </summary>
		private System.Windows.Forms.RadioButton BatchModeRadioButton;
		private System.Windows.Forms.RadioButton OnLineRadioButton;
		private System.Windows.Forms.Button ShowMoreButton;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox ConfirmDimensionsCheckBox;

		#endregion
	}
}
