/*
 * Describes a workflow template: an ID from TemplateID, a trimmed and length-limited name, and an
 * ordered list of WorkflowStep entries, serialised as a data contract. DisplayName and PaddedName
 * give the name in fixed forms for lists and fixed-width output. The constructor fills in a
 * default name and an empty step list when none are given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ELRITRA;
using System.Runtime.Serialization;

namespace CubeTapeManager3 {
    [DataContract(Name = "Step", Namespace = "http://ParcelTool.CubeTape.WorkflowTemplate")]
    public class WorkflowTemplate : IExtensibleDataObject {

        public const int MaxWorkflowSteps = 15;
        public const int MaxNameLength = 16;

        public enum TemplateID {
            None = 0,
            Measure = 1,
            Weigh = 2,
            Consolidate = 3,
            Ship = 4,
            Batch_Upload = 5,
            DHL = 6,
            /// <summary>
            /// Takes the value 7, one past DHL, so it counts the regular IDs 0 through 6. System
            /// comes after it and is not included.
            /// </summary>
            MaxWorkflowTemplates,
            System = 0xcc, // keep your distance from the others
        }

        [DataMember]
        public TemplateID ID;

        [DataMember]
        public String Name {
            get { return _Name; }
            // Trims the same characters as WorkflowTask, but the limit here is 16.
            set { _Name = value.Trim("\0\xFF \r\n".ToCharArray()); 
                 if (_Name.Length > MaxNameLength) { _Name = _Name.Substring(0, MaxNameLength); }
            }
        }
        private string _Name;
        [DataMember]
        public List<WorkflowStep> Steps;

        public String DisplayName { 
            // The ID is printed as a number of at least two digits, e.g. Weigh gives "02 - <name>"
            // and System gives "204 - <name>".
            get { return string.Format("{0:00} - {1}", (UInt32)ID, Name); } 
        }

        public String PaddedName() {
            // Pads with spaces to exactly 16 characters and, unlike WorkflowTask, adds no extra
            // slot.
            return _Name.PadRight(MaxNameLength, ' ');
        } 

        public WorkflowTemplate(int id, string name = null, List<WorkflowStep> steps = null) {
            // Any int is cast without a check, so values with no named member are kept as they
            // are. With no name, id 3 gets "Task 3".
            ID = (TemplateID)id;
            if (name == null) {
                name = string.Format("Task {0}",id);
            }
            Name = name;
            if (steps != null) {
                Steps = steps;
            }
            else {
                Steps = new List<WorkflowStep>();
            }
            // The comparison is strict, so the check passes only for at most 14 steps, one fewer
            // than MaxWorkflowSteps.
            Trace.Assert(Steps.Count < MaxWorkflowSteps);
        }

        public override String ToString() {
            StringBuilder s = new StringBuilder();

            // The ID is printed as its number rather than its enum name.
            s.AppendFormat("ID:{0} ", (int)ID);
            s.AppendFormat("Name:'{0}' ", Name);
            s.AppendFormat("Steps:\r\n\t");
            foreach (var step in Steps) {
                s.Append(step.ToString());
                s.Append("\r\n\t");
            }
            return s.ToString();
        }

        #region IExtensibleDataObject member
        private ExtensionDataObject extensionDataObjectValue;
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataObjectValue;
            }
            set {
                this.extensionDataObjectValue = value;
            }
        }
        #endregion
    }
}
