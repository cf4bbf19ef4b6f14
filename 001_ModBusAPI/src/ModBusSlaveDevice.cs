/*
 * Describes one slave device: an ordered list of variables plus named, coloured groups that hold
 * references to contiguous runs of that list. Callers add variables and get back their index, then
 * build groups from half-open index ranges. Groups share the same variable objects as the list, so
 * group lookup and replacement match by reference identity. ChangeVariableSettings keeps a
 * replaced variable consistent in both the list and the first group that holds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace CALRATOR.ModBusAPI
{
    [Serializable()]
    public class ModBusSlaveDevice
    {
        private byte deviceID;
        public readonly int DOT;
        public int ResponseTimeOut;
        public readonly int MaxRetries;
        protected List<ModBusVariable> variablesList;
        public List<ModbusVariablesGroup> GroupsList;
        public void MakeNewGroupAndAddToBuf(int beginSequence, int endSequence)
        {
            if((beginSequence >= endSequence) || (variablesList.Count < endSequence))
            {
                return;
            }
            ModbusVariablesGroup newGroup = new ModbusVariablesGroup();
            for(; beginSequence != endSequence; beginSequence++)
            {
                // The range is half-open: begin 2, end 5 copies variables 2, 3 and 4. An empty or
                // inverted range, or an end past the list, returns before any group is created. A
                // negative begin reaches the list indexer and throws.
                newGroup.variables.Add(variablesList[beginSequence]);
            }
            // GroupsList is created lazily, so it stays null until the first group is added and
            // readers must allow for that.
            if(GroupsList == null)
            {
                GroupsList = new List<ModbusVariablesGroup>();
            }
            GroupsList.Add(newGroup);
        }
        public void MakeNewGroupAndAddToBuf(int beginSequence, int endSequence, Color color, string gName)
        {
            if((beginSequence >= endSequence) || (variablesList.Count < endSequence))
            {
                return;
            }
            ModbusVariablesGroup newGroup = new ModbusVariablesGroup();
            // Same checks and half-open range as the overload above, but the group also gets a
            // background colour and a name.
            newGroup.BackgroundColor = color;
            newGroup.Name = gName;
            for(; beginSequence != endSequence; beginSequence++)
            {
                newGroup.variables.Add(variablesList[beginSequence]);
            }
            if(GroupsList == null)
            {
                GroupsList = new List<ModbusVariablesGroup>();
            }
            GroupsList.Add(newGroup);
        }
        /// <summary>
        /// Returns the first group, in list order, that holds this exact object, or null if none
        /// does or no group exists yet. Equal but distinct objects do not match.
        /// </summary>
        public ModbusVariablesGroup GetGroupByVariableRef(ModBusVariable varRef)
        {
            bool noCoincidence = true;
            ModbusVariablesGroup ret = null;
            if(GroupsList != null)
            {
                foreach(ModbusVariablesGroup mvg in GroupsList)
                {
                    foreach(ModBusVariable mbv in mvg.variables)
                    {
                        if(object.ReferenceEquals(mbv, varRef))
                        {
                            noCoincidence = false;
                            ret = mvg;
                            break;
                        }
                    }
                    if(!noCoincidence)
                    {
                        break;
                    }
                }
            }
            return ret;
        }
        public int VariablesCount { get { return this.variablesList.Count; } }
        /// <summary>
        /// Both accessors return the internal list itself, not a copy, so callers can change the
        /// device's variables through them.
        /// </summary>
        public IList<ModBusVariable> GetVariablesIList() { return this.variablesList; }
        public IEnumerable<ModBusVariable> GetVariablesIEnumerator() { return this.variablesList; }
        public string Name = "ModBus Generic Device";
        public ModBusSlaveDevice(byte deviceID, string deviceName, int transactionDuration, int responseTimeOut, int maxRetries)
        {
            this.deviceID = deviceID;
            this.Name = deviceName;
            this.DOT = transactionDuration;
            this.ResponseTimeOut = responseTimeOut;
            this.MaxRetries = maxRetries;
            this.variablesList = new List<ModBusVariable>();
        }
        public ModBusVariable GetVariableReference(int varNumber)
        {
            // An index at or past the end gives null, but a negative index goes on to the indexer
            // and throws.
            if(variablesList.Count <= varNumber)
            {
                return null;
            }
            return variablesList[varNumber];
        }
        public int AddVariable(ModBusVariable newVariable)
        {
            variablesList.Add(newVariable);
            // The returned index is the position used by GetVariableReference and
            // ChangeVariableSettings.
            return variablesList.Count - 1;
        }
        public void ChangeVariableSettings(int variableNum, ModBusVariable newVariableSettings)
        {
            // The group is looked up while the old object is still in the list, so the group slot
            // is replaced before the list slot. Only the first group holding the old reference is
            // updated.
            ModbusVariablesGroup vg = GetGroupByVariableRef(variablesList[variableNum]);
            if(vg != null)
            {
                vg.Variables[vg.Variables.IndexOf(variablesList[variableNum])] = newVariableSettings;
            }
            variablesList[variableNum] = newVariableSettings;
        }
        public void ClearVariablesList()
        {
            // Groups are left as they are and keep references to the removed variables.
            variablesList.Clear();
        }
        public byte UnitID
        {
            get { return deviceID; }
            set { deviceID = value; }
        }
    }
}
