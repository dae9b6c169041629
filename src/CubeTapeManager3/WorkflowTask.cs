/*
 * Defines a named, user-configured task built on a workflow template. It stores the template ID
 * and a list of per-step numeric customisations, and serialises as a data contract. Name is
 * normalised on every set: filler characters are trimmed and the result is cut to MaxNameLength.
 * PaddedName pads the name with NUL characters to a fixed width. One constructor takes explicit
 * values, and the other seeds a customisation of 0 for every step of a given template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using ELRITRA;

namespace CubeTapeManager3 {
    [DataContract]
    public class WorkflowTask : IExtensibleDataObject {

        public const int MaxWorkflowTasks = 10;
        public const int MaxNameLength = 12;

        [DataMember]
        public byte ID;
        [DataMember]
        public WorkflowTemplate.TemplateID TemplateID;
        [DataMember]
        public String Name {
            get { return _Name; }
            // Trim strips NUL, 0xFF, space, CR and LF from both ends, e.g. "Pick\0\0" becomes
            // "Pick". A 20-character name then keeps only its first 12, and a null value throws.
            set { _Name = value.Trim("\0\xFF \r\n".ToCharArray());
                 if (_Name.Length > MaxNameLength) { _Name = _Name.Substring(0, MaxNameLength); }
            }
        }
        private string _Name;
        [DataMember(Name = "TaskCustomisation")]
        public List<KeyValuePair<WorkflowStep.Step, UInt16>> Customisations;

        public string DisplayName {
            get { return Name; }
        }

        public String PaddedName() {
            // Pads to 13 characters, so even a full 12-character name ends with at least one NUL.
            // For example, "Pick" gains nine NULs.
            return _Name.PadRight(MaxNameLength + 1, '\0');
        }

        public WorkflowTask(int id, WorkflowTemplate.TemplateID tid = WorkflowTemplate.TemplateID.None, string name = null, List<KeyValuePair<WorkflowStep.Step, UInt16>> customisations = null) {
            ID = (byte)id;
            TemplateID = tid;
            if (name == null) {
                // The default name joins the template and the id, e.g. Weigh with id 4 gives
                // "Weigh-4". The Name setter then cuts anything longer than 12 characters.
                name = string.Format("{0}-{1}", TemplateID, id);
            }
            Name = name;
            if (customisations != null) {
                Customisations = customisations;
            }
            else {
                Customisations = new List<KeyValuePair<WorkflowStep.Step, UInt16>>();
            }

        }

        public WorkflowTask(WorkflowTemplate template) {
            ID = 0;
            // The template's name may be up to 16 characters, but the setter here cuts it to 12.
            Name = template.Name;
            TemplateID = template.ID;
            Customisations = new List<KeyValuePair<WorkflowStep.Step, ushort>>();
            foreach (WorkflowStep step in template.Steps) {
                // Adds one entry per template step, in the same order, each with value 0.
                KeyValuePair<WorkflowStep.Step, UInt16> customisation = new KeyValuePair<WorkflowStep.Step, UInt16>(step.ID, 0);
                Customisations.Add(customisation);
            }
        }

        public override String ToString() {
            StringBuilder s = new StringBuilder();

            s.AppendFormat("ID:{0} ", ID);
            s.AppendFormat("Name:'{0}' ", Name);
            s.AppendFormat("TemplateID:'{0}' ", TemplateID);
            s.AppendFormat("Customisation:\r\n\t");
            foreach (var customisation in Customisations) {
                // KeyValuePair prints as "[key, value]".
                s.Append(customisation.ToString());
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
