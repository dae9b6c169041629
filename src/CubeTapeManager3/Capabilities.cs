namespace CubeTapeManager3
{
    /// <summary>
    /// Field sizes and counts of the device, as the protocol messages lay them out.
    /// </summary>
    static class Capabilities
    {
        public const int OperatorIDLength = MeasureRecord.MaxOperatorIDLength;
        public const int BarcodeLength = MeasureRecord.MaxBarcodeLength;
        public const int WeightLength = MeasureRecord.MaxWeightLength;
        public const int MaxBarcodeIDs = MeasureRecord.MaxBarcodes;

        public const int WorkflowTaskNameLength = WorkflowTask.MaxNameLength;
        public const int WorkflowTemplateNameLength = WorkflowTemplate.MaxNameLength;

        // Task ids run from 1 to MaxWorkflowTasks, and callers test id < WorkflowTasksSupported.
        public const int WorkflowTasksSupported = WorkflowTask.MaxWorkflowTasks + 1;
        public const int WorkflowTemplatesSupported = (int)WorkflowTemplate.TemplateID.MaxWorkflowTemplates;
        public const int WorkflowTaskStepsSupported = WorkflowTemplate.MaxWorkflowSteps;
    }
}
