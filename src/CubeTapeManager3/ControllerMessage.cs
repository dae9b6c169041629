/*
 * Builds request packets for a measuring controller and decodes its replies over an STX/ETX framed
 * link. Each Build method replaces the shared transmit packet, fills its payload in a fixed byte
 * order, finishes it and returns it. A reply is stored in the receive packet, and one of the
 * DecodeResponse overloads reads the message type at byte index 2 and hands off to the matching
 * private decoder. Most decoders then read the remaining bytes in order, treat a set high bit in
 * the status byte as an error, and fill a caller-supplied object, a CSV line or a text string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using ELRITRA;

namespace CubeTapeManager3
{
    /// <summary>
    /// Holds one outgoing and one incoming packet at a time, so a build and decode pair must not be
    /// interleaved with another request on the same instance.
    /// </summary>
    public class ControllerMessage : ELRITRA.STXETX_Packet
    {
        #region Types -----------
        /// <summary>
        /// Each response code is its request code with bit 7 set, e.g. ReadSetting 0x02 becomes
        /// ReadSettingResponse 0x82; the decoders switch on these values.
        /// </summary>
        public enum MessageType
        {
            None = 0x00,
            GetSystemStatus = 0x01,
            ReadSetting = 0x02,
            WriteSetting = 0x03,    //CMD
            ReadDataFormat = 0x04,
            WriteDataFormat = 0x05,  //CMD
            ReadWorkflowTask = 0x06,
            WriteWorkflowTask = 0x07,
            ReadWorkflowMenu = 0x08,
            WriteWorkflowMenu = 0x09,
            ReadMeasRecord = 0x0A,
            ClearBatchArea = 0x0B,
            ReadAlibiRecord = 0x0C,
            ClearAlibiArea = 0x0D,
            GetFirmwareVersion = 0x0E,
            WriteMeasRecord = 0x0F,
            ResponseMsg          = 0x80,
            StatusResponse       = 0x81,
            ReadSettingResponse  = 0x82,
            WriteSettingResponse = 0x83,
            ReadDataFormatResponse = 0x84,
            WriteDataFormatResponse = 0x85,
            ReadWorkflowTaskResponse = 0x86,
            WriteWorkflowTaskResponse = 0x87,
            ReadWorkflowMenuResponse = 0x88,
            WriteWorkflowMenuResponse = 0x89,
            ReadMeasRecordResponse = 0x8A,
            ClearBatchAreaResponse = 0x8B,
            ReadAlibiRecordResponse = 0x8C,
            ClearAlibiAreaResponse = 0x8D,
            FirmwareVersionResponse = 0x8E,
            WriteMeasRecordResponse = 0x8F,
            ErrorResponse        = 0xF0,
            MSG_UNKNOWN          = 0xFF
        }
        #endregion

        #region New Payload Definitions ------------------

        /// <summary>
        /// Shared by every decoder, which read it sequentially with GetByte, GetUshort and
        /// GetString, so fields must be read in exactly the wire order.
        /// </summary>
        STXETX_ReceivePacket _rx_pkt;
        /// <summary>
        /// Null until the first Build call; each Build method assigns a new packet here.
        /// </summary>
        STXETX_TransmitPacket _tx_pkt;

        public ControllerMessage()
        {
        }

        /// <summary>
        /// Returns the packet made by the most recent Build call, or null if none has been built
        /// yet.
        /// </summary>
        public STXETX_TransmitPacket TransmitPacket
        {
            get 
            {
                return _tx_pkt;
            }
        }

        /// <summary>
        /// Lazily creates an empty receive packet on first read. The decoders use the field
        /// directly, so ReceivePacket must be set or read before any DecodeResponse call, or a
        /// NullReferenceException follows.
        /// </summary>
        public STXETX_ReceivePacket ReceivePacket
        {
            get 
            {
                if (_rx_pkt == null)
                {
                    _rx_pkt = new STXETX_ReceivePacket();
                }
                return _rx_pkt;
            }
            set
            {
                _rx_pkt = value;
            }
        }

        /// <summary>
        /// Dispatches replies whose result is a string or only a success flag.
        /// ReadMeasRecordResponse is also handled by the MeasureRecord overload; the caller picks
        /// the output form by choosing the overload.
        /// </summary>
        public bool DecodeResponse(out string response)
        {
            bool success = false;
            response = "";
            // Byte index 2 of the received packet holds the message type code.
            MessageType type = (MessageType)_rx_pkt.GetByte(2);
            switch (type)
            {
            case MessageType.FirmwareVersionResponse:
                success = DecodeFirmwareVersionResponse(out response);
                break;
            case MessageType.WriteWorkflowMenuResponse:
                success = DecodeWriteWorkflowMenuResponse();
                break;
            case MessageType.ClearAlibiAreaResponse:
                success = DecodeClearAlibiAreaResponse();
                break;
            case MessageType.ClearBatchAreaResponse:
                success = DecodeClearBatchAreaResponse();
                break;
            case MessageType.ReadMeasRecordResponse:
                success = DecodeReadBatchRecordResponse(out response);
                break;
            case MessageType.WriteMeasRecordResponse:
                success = DecodeWriteMeasRecordResponse();
                break;
            // Any type not listed here raises a failed Trace.Assert and the method returns false
            // with an empty response.
            default:
                Trace.Assert(false, string.Format("DecodeResponse() Failed: Unexpected Message Type '{0}'", type));
                break;
            }
            return success;
        }

        /// <summary>
        /// Handles data format read and write replies; the passed definition supplies the expected
        /// ID and, on a read, receives the decoded fields.
        /// </summary>
        public bool DecodeResponse(ref DataFormatDefinition response)
        {
            bool success = false;
            MessageType type = (MessageType)_rx_pkt.GetByte(2);
            switch (type)
            {
            case MessageType.ReadDataFormatResponse:
                success = DecodeReadDataFormatResponse(ref response);
                break;
            case MessageType.WriteDataFormatResponse:
                success = DecodeWriteDataFormatResponse(response);
                break;
            case MessageType.ReadSettingResponse:
            case MessageType.FirmwareVersionResponse:
            default:
                Trace.Assert(false, string.Format("DecodeResponse() Failed: Unexpected Message Type '{0}'", type));
                break;
            }
            return success;
        }

        public bool DecodeResponse(ref WorkflowTemplate response)
        {
            bool success = false;
            MessageType type = (MessageType)_rx_pkt.GetByte(2);
            switch (type)
            {
            default:
                Trace.Assert(false, string.Format("DecodeResponse() Failed: Unexpected Message Type '{0}'", type));
                break;
            }
            return success;
        }

        /// <summary>
        /// Handles workflow task read and write replies; the listed response types fall through to
        /// the assert and return false.
        /// </summary>
        public bool DecodeResponse(ref WorkflowTask response)
        {
            bool success = false;
            MessageType type = (MessageType)_rx_pkt.GetByte(2);
            switch (type)
            {
                case MessageType.ReadWorkflowTaskResponse:
                success = DecodeReadWorkflowTaskResponse(ref response);
                break;
            case MessageType.WriteWorkflowTaskResponse:
                success = DecodeWriteWorkflowTaskResponse(response);
                break;
            case MessageType.ReadSettingResponse:
            case MessageType.ReadDataFormatResponse:
            case MessageType.WriteDataFormatResponse:
            case MessageType.ReadWorkflowMenuResponse:
            case MessageType.ReadMeasRecordResponse:
            case MessageType.ClearBatchAreaResponse:
            case MessageType.ReadAlibiRecordResponse:
            case MessageType.ClearAlibiAreaResponse:
            case MessageType.FirmwareVersionResponse:
            default:
                Trace.Assert(false, string.Format("DecodeResponse() Failed: Unexpected Message Type '{0}'", type));
                break;
            }
            return success;
        }

        /// <summary>
        /// Decodes alibi record replies only; any other type asserts and returns false.
        /// </summary>
        public bool DecodeResponse(ref AlibiRecord response)
        {
            bool success = false;
            MessageType type = (MessageType)_rx_pkt.GetByte(2);
            switch (type)
            {
            case MessageType.ReadAlibiRecordResponse:
                success = DecodeReadAlibiRecordResponse(ref response);
                break;
            default:
                Trace.Assert(false, string.Format("DecodeResponse() Failed: Unexpected Message Type '{0}'", type));
                break;
            }
            return success;
        }

        /// <summary>
        /// Decodes a measurement record reply into the supplied record object.
        /// </summary>
        public bool DecodeResponse(ref MeasureRecord response)
        {
            bool success = false;
            MessageType type = (MessageType)_rx_pkt.GetByte(2);
            switch (type)
            {
            case MessageType.ReadMeasRecordResponse:
                success = DecodeReadBatchRecordResponse(ref response);
                break;
            default:
                Trace.Assert(false, string.Format("DecodeResponse() Failed: Unexpected Message Type '{0}'", type));
                break;
            }
            return success;
        }

        #endregion


        #region Get System Status ---------------------
        /// <summary>
        /// A status request carries no payload bytes, only the message type.
        /// </summary>
        public STXETX_TransmitPacket BuildGetStatus()
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.GetSystemStatus, 0);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        public bool DecodeGetStatusResponse()
        {
            _rx_pkt.GetByte();
            return false;
        }
        #endregion

        #region Firmware version! ---------------------
        /// <summary>
        /// A request with no data is finished by the STXETX_TransmitPacket constructor itself, so
        /// no BuildFinished call is needed here.
        /// </summary>
        public STXETX_TransmitPacket BuildGetFirmwareVersion()
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.GetFirmwareVersion, 0);
            return _tx_pkt;
        }

        /// <summary>
        /// Skips the first payload byte, then turns each remaining byte into one character; with a
        /// MessageLength of 10, eight characters are read.
        /// </summary>
        public bool DecodeFirmwareVersionResponse(out string response)
        {
            response = "";
            _rx_pkt.GetByte();
            for (int i = 0; i < _rx_pkt.MessageLength-2; i++)   //note len -2 to remove trailing crlf chars
            {
                byte b = _rx_pkt.GetByte();
                // Convert.ToChar maps each byte to the character with the same code, so only
                // single-byte text is reproduced as sent.
                response += System.Convert.ToChar(b).ToString();
            }
            return true;
        }
        #endregion

        #region Data Settings ------------------
        /// <summary>
        /// The size argument of 1 covers only the setting ID byte.
        /// </summary>
        public STXETX_TransmitPacket BuildReadSetting(byte setting_id)
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.ReadSetting, 1);
            _tx_pkt.Add(setting_id);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// The size argument counts the setting ID plus the value width: 1 + 1 = 2.
        /// </summary>
        public STXETX_TransmitPacket BuildWriteSetting(byte setting_id, byte value)
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.WriteSetting, 2);
            _tx_pkt.Add(setting_id);
            _tx_pkt.Add(value);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// Size 3 is the setting ID byte plus a two-byte ushort value.
        /// </summary>
        public STXETX_TransmitPacket BuildWriteSetting(byte setting_id, ushort value)
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.WriteSetting, 3);
            _tx_pkt.Add(setting_id);
            _tx_pkt.Add(value);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// Size 5 is the setting ID byte plus a four-byte uint value.
        /// </summary>
        public STXETX_TransmitPacket BuildWriteSetting(byte setting_id, uint value)
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.WriteSetting, 5);
            _tx_pkt.Add(setting_id);
            _tx_pkt.Add(value);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }
        #endregion

        #region Data Format ------------------
        /// <summary>
        /// The ID must be below MaxFormatDefinitions, checked only by a trace assertion.
        /// </summary>
        public STXETX_TransmitPacket BuildReadDataFormat(byte dataformat_id)
        {
            Trace.Assert(dataformat_id < DataFormatDefinition.MaxFormatDefinitions);
            _tx_pkt = new STXETX_TransmitPacket(MessageType.ReadDataFormat, 1);
            _tx_pkt.Add(dataformat_id);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// Always sends the ID followed by exactly MaxFormatLength field bytes, whatever the length
        /// of Format.
        /// </summary>
        public STXETX_TransmitPacket BuildWriteDataFormat(DataFormatDefinition dataformat)
        {
            Trace.Assert(dataformat.ID < DataFormatDefinition.MaxFormatDefinitions);
            _tx_pkt = new STXETX_TransmitPacket(MessageType.WriteDataFormat, 250);
            _tx_pkt.Add(dataformat.ID);
            
            //for each field in the format string
            for (int i = 0; i < DataFormatDefinition.MaxFormatLength; i++)
            {
                byte b = 0x00;  //No Data
                // Slots past the end of Format are sent as 0x00; a format with three fields fills
                // slots 0 to 2 and zeros the rest.
                if (i < dataformat.Format.Count)
                {
                    b = (byte)dataformat.Format[i];
                }
                _tx_pkt.Add(b);
            }
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// The caller must set dataformat.ID beforehand; it is compared with the ID echoed in the
        /// reply. Decoded fields are appended to Format without clearing it, so a reused definition
        /// accumulates entries.
        /// </summary>
        public bool DecodeReadDataFormatResponse(ref DataFormatDefinition dataformat)
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte id = _rx_pkt.GetByte();

            //validate
            if ((id & 0x80) == 0x80)
            {
                // A set high bit in the ID byte marks an error, and the next byte is the error
                // code.
                byte errorcode = _rx_pkt.GetByte() ;
                Trace.WriteLine(string.Format("DecodeReadDataFormatResponse() Error. ID:{0} Error:{1}", dataformat.ID, errorcode));
                return false;
            }
            Trace.Assert(id == dataformat.ID);
            Trace.Assert(dataformat.ID < DataFormatDefinition.MaxFormatDefinitions);

            // Field bytes number MessageLength minus 3; a MessageLength of 8 allows up to five
            // fields.
            int len = _rx_pkt.MessageLength - 3;
            Trace.Assert(len <= DataFormatDefinition.MaxFormatLength);
            //each field in the format string
            for (int i = 0; i < len; i++)
            {
                // NotDefined ends the list without being stored, whereas Null is stored and then
                // ends the list.
                Field f = (Field)_rx_pkt.GetByte();
                if (f == Field.NotDefined) //0xFF
                {
                    break;
                }
                dataformat.Format.Add(f);
                if (f == Field.Null)    //null
                {
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Success means the ID is echoed without the error bit and the next byte is a zero pad.
        /// </summary>
        public bool DecodeWriteDataFormatResponse(DataFormatDefinition dataformat)
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte id = _rx_pkt.GetByte();

            //validate
            if ((id & 0x80) == 0x80)
            {
                byte errorcode = _rx_pkt.GetByte();
                Trace.WriteLine(string.Format("DecodeWriteDataFormatResponse() Error. ID:{0} Error:{1}", dataformat.ID, errorcode));
                return false;
            }
            Trace.Assert(id == dataformat.ID);

            // The ID variable is reused to hold the pad byte.
            id = _rx_pkt.GetByte(); //Pad
            Trace.Assert(id == 0x00);

            return true;
        }
        #endregion

        #region Workflow Templates ------------------
        /// <summary>
        /// The ID must be below WorkflowTemplatesSupported; the request carries the ID as its
        /// single byte.
        /// </summary>
        public STXETX_TransmitPacket BuildReadWorkflowTemplate(byte workflow_template_id)
        {
            Trace.Assert(workflow_template_id < Capabilities.WorkflowTemplatesSupported);
            _tx_pkt = new STXETX_TransmitPacket(MessageType.ReadWorkflowTask, 1);
            _tx_pkt.Add(workflow_template_id);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }
        /// <summary>
        /// WriteWorkflowTemplate 				= $87  {~14 18 N ,CMD,~87 WTIV,WTIV,0,0x00100101,0x00810202,0x00010300, EM}    {CON, N, CMD, ...
        /// 
        /// byte WorkflowTemplateID;                    //$87: CMD_WORKFLOWTASK_WORFKLOWTEMPLATE_ADD  'Write Workflow Template
        /// byte WorkflowTemplateText[22];   16        //$88: CMD_WORKFLOWTASK_WORFKLOWTEMPLATE_NAME     'Replaces ' DATA FORMT 1'
        /// typedef struct {
        ///	    WORD		cmd;			// Workflow Task Step. $00 = Halt V
        ///	    WORD		delay;			// Delay in 100ms V
        ///  byte             task_fn;        //$89: TASK_FN_xxx Parameter Function
        ///} STEPS_PARAM_DEF;
        ///
        /// #define MAX_WORKFLOW_STEPS	30
        /// </summary>
        /// <param name="wft"></param>
        /// <returns></returns>
        public STXETX_TransmitPacket BuildWriteWorkflowTemplate(WorkflowTemplate wft)
        {
            // The payload is the ID byte, the padded name, then 40 step pairs of step ID and
            // DFDIndex, 80 bytes in all.
            Trace.Assert((int)wft.ID < Capabilities.WorkflowTemplatesSupported);
            _tx_pkt = new STXETX_TransmitPacket(MessageType.WriteWorkflowTask, 250);
            _tx_pkt.Add((byte)wft.ID);
            _tx_pkt.Add(wft.PaddedName());
            // Pairs past Steps.Count are sent as two zero bytes, so the step table keeps a fixed
            // length.
            for (int i = 0; i < 40; i++)
            {
                byte b = 0x00;  //No WFT Step
                byte b2 = 0x00;  //No WFT Params
                if (i < wft.Steps.Count)
                {
                    b = (byte)wft.Steps[i].ID;
                    b2 = wft.Steps[i].DFDIndex;
                }
                _tx_pkt.Add(b);
                _tx_pkt.Add(b2);
            }
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// Same check as the other write replies: an echoed ID without the error bit, followed by a
        /// zero pad byte.
        /// </summary>
        private bool DecodeWriteWorkflowTemplateResponse(WorkflowTemplate wft)
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte b = _rx_pkt.GetByte();

            //validate
            if ((b & 0x80) == 0x80)
            {
                byte errorcode = _rx_pkt.GetByte();
                Trace.WriteLine(string.Format("DecodeWriteWorkflowTemplateResponse() Error. ID:{0} Error:{1}", wft.ID, errorcode));
                return false;
            }
            Trace.Assert(b == (byte)wft.ID);

            b = _rx_pkt.GetByte(); //Pad
            Trace.Assert(b == 0x00);
            return true;
        }

        /// <summary>
        /// Steps are appended to wft.Steps without clearing it, and wft.ID must already hold the
        /// requested ID for the echo check.
        /// </summary>
        private bool DecodeReadWorkflowTemplateResponse(ref WorkflowTemplate wft)
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte id = _rx_pkt.GetByte();

            //validate
            if ((id & 0x80) == 0x80)
            {
                byte errorcode = _rx_pkt.GetByte();
                // An error code of 0 is logged as "(Empty)"; any other value is logged as an
                // error. The method returns false in both cases.
                Trace.WriteLine(string.Format("\tDecodeReadWorkflowTemplateResponse() ID:{0} {1}", wft.ID, (errorcode==0?"(Empty)":string.Format("Error:{0}",errorcode))));
                return false;
            }
            Trace.Assert(id == (byte)wft.ID);
            Trace.Assert((int)wft.ID < Capabilities.WorkflowTemplatesSupported);

            // The name is read as a fixed block of WorkflowTemplateNameLength characters.
            wft.Name = _rx_pkt.GetString(Capabilities.WorkflowTemplateNameLength);

            // An empty name returns success with no steps read.
            if (wft.Name=="")
                return true;

            // The loop count is MessageLength minus 19, and each pass consumes two bytes; a
            // MessageLength of 25 gives up to six passes.
            int len = _rx_pkt.MessageLength - 19;
            Trace.Assert(len <= 30);
            for (int i = 0; i < len ; i++)
            {
                // Each entry is a step code followed by its DFDIndex byte. The step's description
                // comes from ToDescriptionString, and its other eight step arguments are
                // Step.None.
                byte s = _rx_pkt.GetByte(), dfd = _rx_pkt.GetByte();
                WorkflowStep wfs = new WorkflowStep((WorkflowStep.Step)s, ((WorkflowStep.Step)s).ToDescriptionString(),
                    WorkflowStep.Step.None,WorkflowStep.Step.None,WorkflowStep.Step.None,WorkflowStep.Step.None,
                    WorkflowStep.Step.None, WorkflowStep.Step.None, WorkflowStep.Step.None, WorkflowStep.Step.None);

                wft.Steps.Add(wfs);
                wfs.DFDIndex = dfd;
                // A zero step code is stored and then ends the list.
                if (s==0) //Null
                    break;
            }
            return true;
        }
        #endregion
        #region Workflow Task ------------------
        /// <summary>
        /// The index must be below WorkflowTasksSupported.
        /// </summary>
        public STXETX_TransmitPacket BuildReadWorkflowTask(byte workflow_task_idx)
        {
            Trace.Assert(workflow_task_idx < Capabilities.WorkflowTasksSupported);
            _tx_pkt = new STXETX_TransmitPacket(MessageType.ReadWorkflowTask, 1);
            _tx_pkt.Add(workflow_task_idx);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }
        /// <summary>
        /// 	WriteWorkflowTask					= $88  {~14 26 N ,CMD,~88 WTIV,WTIV,0,0x00-0-0,0x00-00-00,0x00-00-00,0x00-00-00,CTTN,xDATA,WFTID,TNVAL,0x00,0x0,0, EM}    
        /// Note, in XE100, customisations will come from the Template!
        /// #define MAX_WORKFLOW_STEPS	30 //Single Step followed by its timeout value.
        /// typedef struct {
        ///	    WORD		cmd;			// Workflow Task Step. V
        ///	    WORD		delay;			// Delay in 100ms. V
        ///} STEPS_PARAM_DEF;
        /// </summary>
        /// <param name="wft"></param>
        /// <returns></returns>
        public STXETX_TransmitPacket BuildWriteWorkflowTask(WorkflowTask wft)
        {
            // Layout: the ID, 12 zero reserved bytes, the template ID, three bytes per
            // customisation, then a three-byte zero terminator.
            Trace.Assert(wft.ID < Capabilities.WorkflowTasksSupported);
            _tx_pkt = new STXETX_TransmitPacket(MessageType.WriteWorkflowTask, 250);
            _tx_pkt.Add((byte)wft.ID);
            for(int i=0;i<12;i++)
            {
                _tx_pkt.Add((byte)0);    //Reserved
            }
            _tx_pkt.Add((byte)wft.TemplateID);
            // Each customisation is a step byte followed by its ushort value; the order is the
            // enumeration order of Customisations.
            foreach (KeyValuePair<WorkflowStep.Step, ushort> kvp in wft.Customisations)
            {
                _tx_pkt.Add((byte)kvp.Key);
                _tx_pkt.Add(kvp.Value);
            }
            // A zero step and a zero value mark the end of the customisation list for the reader.
            _tx_pkt.Add((byte)0);
            _tx_pkt.Add((ushort)0);

            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// Success requires the task ID echoed without the error bit and a zero pad byte.
        /// </summary>
        private bool DecodeWriteWorkflowTaskResponse(WorkflowTask wft)
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte b = _rx_pkt.GetByte();

            //validate
            if ((b & 0x80) == 0x80)
            {
                byte errorcode = _rx_pkt.GetByte();
                Trace.WriteLine(string.Format("DecodeWriteWorkflowTaskResponse() Error. ID:{0} Error:{1}", wft.ID, errorcode));
                return false;
            }
            Trace.Assert(b == wft.ID);

            b = _rx_pkt.GetByte(); //Pad
            Trace.Assert(b == 0x00);
            return true;
        }

        /// <summary>
        /// Customisations are appended to wft.Customisations, and wft.ID must already match the
        /// requested task.
        /// </summary>
        private bool DecodeReadWorkflowTaskResponse(ref WorkflowTask wft)
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte msg = _rx_pkt.GetByte();

            //validate
            if ((msg & 0x80) == 0x80)
            {
                byte errorcode = _rx_pkt.GetByte();
                Trace.WriteLine(string.Format("\tDecodeReadWorkflowTaskResponse() ID:{0} {1}", wft.ID, (errorcode == 0 ? "(Empty)" : string.Format("Error:{0}", errorcode))));
                return false;
            }
            Trace.Assert(msg == wft.ID);
            Trace.Assert(wft.ID < Capabilities.WorkflowTasksSupported);

            // An empty name returns success without reading the template ID or any customisations.
            wft.Name = _rx_pkt.GetString(Capabilities.WorkflowTaskNameLength);
            if (wft.Name == "")
                return true;
            
            // The template ID byte follows the fixed-length name.
            byte b = _rx_pkt.GetByte();
            wft.TemplateID = (WorkflowTemplate.TemplateID)b;

            // Entries are three bytes each, counted from MessageLength minus 16; a MessageLength
            // of 25 gives len 9, so up to three entries.
            int len = _rx_pkt.MessageLength - 16;
            Trace.Assert(len <= (Capabilities.WorkflowTaskStepsSupported * 3));
            for (int i = 0; i < len; i+=3)
            {
                // A Step.None byte ends the list before its ushort is read.
                WorkflowStep.Step s = (WorkflowStep.Step)_rx_pkt.GetByte();
                if (s == WorkflowStep.Step.None)
                    break;
                ushort timeout = _rx_pkt.GetUshort();
                KeyValuePair<WorkflowStep.Step, ushort> cust = new KeyValuePair<WorkflowStep.Step, ushort>(s, timeout);
                wft.Customisations.Add(cust);
            }
            return true;
        }
        #endregion

        #region Workflow Menu ------------------
        /// <summary>
        /// The first byte is tasks.Count + 1 because the "Tasks" header entry is counted; two tasks
        /// give a count of 3.
        /// </summary>
        public STXETX_TransmitPacket BuildWriteWorkflowMenu(List<WorkflowTask> tasks)
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.WriteWorkflowMenu, 250);
            
            _tx_pkt.Add((byte)(tasks.Count+1));
            _tx_pkt.Add((byte)0);    //Workflow Menu ID
            // Names are padded with NUL to WorkflowTaskNameLength + 1, so a name no longer than
            // the asserted limit always keeps a terminating NUL.
            _tx_pkt.Add("Tasks".PadRight(Capabilities.WorkflowTaskNameLength+1,'\0'));
            foreach(WorkflowTask wft in tasks)
            {
                Trace.Assert(wft.ID<Capabilities.WorkflowTasksSupported);
                Trace.Assert(wft.Name.Length <= Capabilities.WorkflowTaskNameLength);
                _tx_pkt.Add((byte)wft.ID);
                // Each task's name is padded to the same fixed width as the header, so the entries
                // keep equal size.
                string name = wft.Name.PadRight(Capabilities.WorkflowTaskNameLength+1, '\0');
                _tx_pkt.Add(name);
            }

            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// After the status byte, the menu reference byte is expected to be zero.
        /// </summary>
        private bool DecodeWriteWorkflowMenuResponse()
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte b = _rx_pkt.GetByte();

            //validate
            if ((b & 0x80) == 0x80)
            {
                byte errorcode = _rx_pkt.GetByte();
                Trace.WriteLine(string.Format("DecodeWriteWorkflowMenuResponse() Error. Error:{0}", errorcode));
                return false;
            }

            b = _rx_pkt.GetByte(); //fmenu_ref
            Trace.Assert(b == 0x00);

            return true;
        }

        /// <summary>
        /// A menu read request has no payload.
        /// </summary>
        public STXETX_TransmitPacket BuildReadWorkflowMenu()
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.ReadWorkflowMenu, 0);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }
        #endregion

        #region Measure Records ------------------
        /// <summary>
        /// The record index is added as a two-byte value.
        /// </summary>
        public STXETX_TransmitPacket BuildReadMeasRecord(UInt16 rec_idx)
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.ReadMeasRecord, 250);
            _tx_pkt.Add(rec_idx);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// Reads the type byte, a status byte and one more byte before checking the error bit, so
        /// all three are consumed in both outcomes. On error the status byte itself is logged.
        /// </summary>
        private bool DecodeReadBatchRecordResponse(ref MeasureRecord rec)
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte id = _rx_pkt.GetByte();
            byte fracts = _rx_pkt.GetByte();
            
            //validate
            if ((id & 0x80) == 0x80)
            {
                Trace.WriteLine(string.Format("DecodeReadBatchRecordResponse() Error. Error:{0}", id));
                return false;
            }
            // Field order: record number, six timestamp bytes, operator ID, MaxBarcodeIDs
            // barcodes, four ushort dimensions and the weight string.
            rec.Number = _rx_pkt.GetUshort();
            byte year = _rx_pkt.GetByte(), month = _rx_pkt.GetByte(), day = _rx_pkt.GetByte();
            byte hour = _rx_pkt.GetByte(), min = _rx_pkt.GetByte(), sec = _rx_pkt.GetByte();
            try
            {
                // Year bytes are offsets from 2000. An impossible value such as month 0 makes the
                // DateTime constructor throw, and the timestamp becomes default(DateTime).
                rec.TimeStamp = new DateTime(year+2000, month, day, hour, min, sec);
            }
            catch(Exception ex)
            {
                Trace.WriteLine(string.Format("DecodeReadBatchRecordResponse() Error. Exception:{0}", ex));
                rec.TimeStamp = new DateTime();
            }


            // Each string block is its length constant plus one byte, giving room for a
            // terminator.
            rec.OperatorID = _rx_pkt.GetString(Capabilities.OperatorIDLength+1);
            rec.Barcode = new string[Capabilities.MaxBarcodeIDs];
            for (int i = 0; i < Capabilities.MaxBarcodeIDs; i++)
            {
                rec.Barcode[i] = _rx_pkt.GetString(Capabilities.BarcodeLength+1); 
            }


            rec.Length = _rx_pkt.GetUshort();
            rec.Width = _rx_pkt.GetUshort();
            rec.Height = _rx_pkt.GetUshort();
            rec.Pieces = _rx_pkt.GetUshort();

            rec.Weight = _rx_pkt.GetString(Capabilities.WeightLength+1);
            return true;
        }

        /// <summary>
        /// Builds one comma-terminated CSV line. Only ERROR_READING_BATCH_REC stops early; any
        /// other status with the high bit set still parses every field and appends "Error." at the
        /// end.
        /// </summary>
        private bool DecodeReadBatchRecordResponse(out string csv_line)
        {
            bool error = false;
            StringBuilder sb = new StringBuilder(100);

            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte id = _rx_pkt.GetByte();

            //validate
            if ((id & 0x80) == 0x80)
            {
                error = true;
                // For this code the next byte is the error code, and the line becomes "Error:"
                // followed by its number.
                if (id == (byte)Rsp.ERROR_READING_BATCH_REC)
                {
                    byte errorcode = _rx_pkt.GetByte();
                    Trace.WriteLine(string.Format("DecodeReadBatchRecordResponse() Error. Error:{0}", errorcode));
                    csv_line = "Error:" + errorcode.ToString();
                    return false;
                }
            }

            // Unlike the MeasureRecord overload, no extra byte is read between the status and the
            // record number.
            sb.AppendFormat("{0},", _rx_pkt.GetUshort()); //RecNum

            byte year = _rx_pkt.GetByte(), month = _rx_pkt.GetByte(), day = _rx_pkt.GetByte();//TimeStamp
            byte hour = _rx_pkt.GetByte(), min = _rx_pkt.GetByte(), sec = _rx_pkt.GetByte();
            // The year is written as 2000 plus the byte in four digits, and the other parts as two
            // digits each (month 3 becomes "03"), run together with no separators.
            sb.AppendFormat("{0:0###}{1:0#}{2:0#}{3:0#}{4:0#}{5:0#},", 2000 + year, month, day, hour, min, sec);

            sb.Append(_rx_pkt.GetString(Capabilities.OperatorIDLength+1)); //Operator ID
            sb.Append(",");

            for (int i = 0; i < Capabilities.MaxBarcodeIDs; i++) //Barcode IDs
            {
                sb.Append(_rx_pkt.GetString(Capabilities.BarcodeLength+1));
                sb.Append(",");
            }
            sb.Append(_rx_pkt.GetUshort());     //L
            sb.Append(",");
            sb.Append(_rx_pkt.GetUshort());     //W
            sb.Append(",");
            sb.Append(_rx_pkt.GetUshort());     //H
            sb.Append(",");
            sb.Append(_rx_pkt.GetUshort());     //P
            sb.Append(",");
            sb.Append(_rx_pkt.GetString(Capabilities.WeightLength+1));
            sb.Append(",");
            
            // The return value is false whenever the error bit was seen, even though the line
            // holds parsed fields.
            if (error)
                sb.AppendFormat("Error.");

            csv_line = sb.ToString();
            return !error;
        }
        #endregion

        /// <summary>
        /// Erase batch area.
        /// 
        /// Payload:		CMD, MSG_UNDEF, 0, 0, 0, 0
        /// </summary>
        /// <returns></returns>
        public STXETX_TransmitPacket BuildClearBatchMemory()
        {
            // No payload bytes are added, so the request carries only the message type.
            _tx_pkt = new STXETX_TransmitPacket(MessageType.ClearBatchArea, 250);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }
        private bool DecodeClearBatchAreaResponse()
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            // The reply status is a ushort, and bit 15 signals failure.
            ushort rx_error = _rx_pkt.GetUshort();

            //validate
            if ((rx_error & 0x8000) == 0x8000)
            {
                Trace.WriteLine(string.Format("DecodeClearBatchAreaResponse() Error. Error:{0}", rx_error));
                return false;
            }
            return true;
        }
        #region Write Meas Rec ------------------
        /// <summary>
        /// Writes fields in the same order the record reader parses them, without the leading
        /// status bytes.
        /// </summary>
        public STXETX_TransmitPacket BuildWriteMeasRecord(ref MeasureRecord rec)
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.WriteMeasRecord, 250);
            // The record number must be nonzero and below MaxBatchRecords.
            Trace.Assert(rec.Number != 0 && rec.Number < MeasureRecord.MaxBatchRecords);
            _tx_pkt.Add(rec.Number);
            // The year is sent as an offset from 2000 in one byte, so only years from 2000 through
            // 2255 fit.
            _tx_pkt.Add((byte)(rec.TimeStamp.Year-2000));
            _tx_pkt.Add((byte)rec.TimeStamp.Month);
            _tx_pkt.Add((byte)rec.TimeStamp.Day);
            _tx_pkt.Add((byte)rec.TimeStamp.Hour);
            _tx_pkt.Add((byte)rec.TimeStamp.Minute);
            _tx_pkt.Add((byte)rec.TimeStamp.Second);
            // Strings are written at a fixed width of their length constant plus one, which keeps
            // every later field at its fixed position.
            _tx_pkt.Add(rec.OperatorID,Capabilities.OperatorIDLength+1);
            for (int i = 0; i < Capabilities.MaxBarcodeIDs; i++)
            {
                _tx_pkt.Add(rec.Barcode[i], Capabilities.BarcodeLength+1);
            }
            _tx_pkt.Add(rec.Length);
            _tx_pkt.Add(rec.Width);
            _tx_pkt.Add(rec.Height);
            _tx_pkt.Add(rec.Pieces);
            _tx_pkt.Add(rec.Weight, Capabilities.WeightLength+1);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// Success requires a status byte without bit 7 and a zero pad byte.
        /// </summary>
        private bool DecodeWriteMeasRecordResponse()
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte b = _rx_pkt.GetByte();

            //validate
            if ((b & 0x80) == 0x80)
            {
                byte errorcode = _rx_pkt.GetByte();
                Trace.WriteLine(string.Format("DecodeWriteMeasRecordResponse() Error. Error:{0}", errorcode));
                return false;
            }

            b = _rx_pkt.GetByte();
            Trace.Assert(b == 0x00);
            return true;
        }
        #endregion

        #region Alibi Records ------------------
        /// <summary>
        /// The single request byte is 1 for the first record and 0 for the next one.
        /// </summary>
        public STXETX_TransmitPacket BuildReadAlibiRecord(bool first)
        {
            _tx_pkt = new STXETX_TransmitPacket(MessageType.ReadAlibiRecord, 250);
            _tx_pkt.Add((byte)(first ? 1 : 0));
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        /// <summary>
        /// Unlike the other decoders, only the exact ERROR_READING_ALIBI_REC code counts as
        /// failure; any other byte becomes the record type.
        /// </summary>
        private bool DecodeReadAlibiRecordResponse(ref AlibiRecord rec)
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            byte id = _rx_pkt.GetByte();
            byte fracts = _rx_pkt.GetByte();

            //validate
            if (id == (byte)Rsp.ERROR_READING_ALIBI_REC)
            {
                Trace.WriteLine(string.Format("DecodeReadAlibiRecordResponse() Error. Error:{0}", id));
                return false;
            }
            // Numbers come from the static counter AlibiRecord.CurrentRecNum, which each
            // successful decode increments, so numbering depends on the order of decode calls
            // across all instances.
            rec.Number = (ushort)AlibiRecord.CurrentRecNum++;
            rec.RecordType = (WorkflowTemplate.TemplateID)id;
            byte year = _rx_pkt.GetByte(), month = _rx_pkt.GetByte(), day = _rx_pkt.GetByte();
            byte hour = _rx_pkt.GetByte(), min = _rx_pkt.GetByte(), sec = _rx_pkt.GetByte();
            try
            {
                rec.TimeStamp = new DateTime(year+2000, month, day, hour, min, sec);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("DecodeReadAlibiRecordResponse() Error. Exception:{0}", ex));
                rec.TimeStamp = new DateTime();
            }

            
            // System records carry only a log message of MaxSystemLogMsgLength characters after
            // the timestamp, and the method returns before the measurement fields.
            if (rec.RecordType == WorkflowTemplate.TemplateID.System)
            {
                rec.SysLogMsg = _rx_pkt.GetString(AlibiRecord.MaxSystemLogMsgLength);
                return true;
            }
            rec.OperatorID = _rx_pkt.GetString(Capabilities.OperatorIDLength+1);

            rec.Barcode = new string[Capabilities.MaxBarcodeIDs];
            for (int i = 0; i < Capabilities.MaxBarcodeIDs; i++)
            {
                rec.Barcode[i] = _rx_pkt.GetString(Capabilities.BarcodeLength+1);
            }
            rec.Length = _rx_pkt.GetUshort();
            rec.Width = _rx_pkt.GetUshort();
            rec.Height = _rx_pkt.GetUshort();
            rec.Pieces = _rx_pkt.GetUshort();
            rec.Weight = _rx_pkt.GetString(Capabilities.WeightLength+1);

            return true;
        }
        /// <summary>
        /// Erase alibi area.
        /// 
        /// Payload:		CMD, MSG_UNDEF, 0, 0, 0, 0
        /// </summary>
        /// <returns></returns>
        public STXETX_TransmitPacket BuildClearAlibiMemory()
        {
            // Sends the clear command with no payload bytes.
            _tx_pkt = new STXETX_TransmitPacket(MessageType.ClearAlibiArea, 250);
            _tx_pkt.BuildFinished();
            return _tx_pkt;
        }

        private bool DecodeClearAlibiAreaResponse()
        {
            _rx_pkt.GetByte(); //MESSAGES.AGETX_RESPONSE_MSG
            // As with the batch area, bit 15 of the ushort status signals failure, and the whole
            // value is logged.
            ushort rx_error = _rx_pkt.GetUshort();

            //validate
            if ((rx_error & 0x8000) == 0x8000)
            {
                Trace.WriteLine(string.Format("DecodeClearAlibiAreaResponse() Error. Error:{0}", rx_error));
                return false;
            }
            return true;
        }

        #endregion
    }
}
