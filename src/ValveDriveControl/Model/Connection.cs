/*
 * Models one connection from a start valve drive and port to a target valve drive and port, with a
 * type string that decides which ends apply, and reports problems to WPF through IDataErrorInfo.
 * IsUsedByEditor switches between two modes: outside the editor the setters just store values,
 * while in the editor only the selected connection accepts edits, changing a drive clears its
 * port, and changing the type wipes and rebuilds the endpoints. Accepted endpoint changes raise
 * PortChanged, and CollectErrors rebuilds the Errors dictionary and raises ErrorsChanged. The
 * drawn route lives in Lines, which SetColor recolours.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telbezo.Palplus.Integration.Driver.Controls;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
    public class Connection : ViewModelBase, IDataErrorInfo
    {
        #region Fields

        private int? startChildObject;
        private int? targetChildObject;
        private string type;
        private List<SimpleValveInformation> valveInformations;
        /// <summary>
        /// Both parent names start empty rather than null because CollectErrors calls Equals on
        /// these fields.
        /// </summary>
        private string startParentObject = string.Empty;
        private string targetParentObject = string.Empty;
        /// <summary>
        /// Tells the Type setter whether an assignment should wipe and rebuild the endpoints.
        /// </summary>
        private bool isEditingConnection;
        /// <summary>
        /// Starts at the shared default line colour that Line also uses.
        /// </summary>
        private Color connectionColor = Line.DefaultLineColor;
        private string errorMarker = string.Empty;
        private bool isSelectedConnection;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Editor constructor: keeps the valve list for port lookups but leaves Lines null, so
        /// SetColor needs Lines assigned first; IsUsedByEditor stays false until the caller sets
        /// it.
        /// </summary>
        public Connection(List<SimpleValveInformation> valveInformations)
        {
            this.valveInformations = valveInformations;
            isEditingConnection = true;
            isSelectedConnection = false;
            IsUsedByEditor = false;
            Errors = new Dictionary<string, string>();
        }

        /// <summary>
        /// Assigns fields directly, so no notifications, no PortChanged and no editor rules apply;
        /// Type and valveInformations stay null until set later.
        /// </summary>
        public Connection(string startParentObject, int? startChildObject, string targetParentObject,
            int? targetChildObject, Point startPoint = new Point())
        {
            StartPoint = startPoint;
            this.startChildObject = startChildObject;
            this.startParentObject = startParentObject;
            this.targetChildObject = targetChildObject;
            this.targetParentObject = targetParentObject;
            Lines = new ObservableCollection<Line>();
            Errors = new Dictionary<string, string>();
            isSelectedConnection = false;
            IsUsedByEditor = false;
        }

        /// <summary>
        /// Goes through the property setters, but IsUsedByEditor is still false here, so every
        /// value is stored as given and only notifications and PortChanged are raised.
        /// </summary>
        public Connection(string startParentObject, int? startChildObject, string targetParentObject,
            int? targetChildObject, string type, Point startPoint = new Point())
        {
            StartPoint = startPoint;
            StartChildObject = startChildObject;
            StartParentObject = startParentObject;
            TargetChildObject = targetChildObject;
            TargetParentObject = targetParentObject;
            Type = type;
            Lines = new ObservableCollection<Line>();
            Errors = new Dictionary<string, string>();
            isSelectedConnection = false;
            IsUsedByEditor = false;
        }

        #endregion

        #region Properties

        public string StartParentObject
        {
            get { return startParentObject; }
            set
            {
                // Outside the editor every assignment applies; inside it only the selected
                // connection accepts changes, and assignments to any other connection are dropped.
                if ((isSelectedConnection && IsUsedByEditor) || !IsUsedByEditor)
                {
                    // A different drive invalidates the chosen port, so the editor clears it;
                    // raising StartChildObject below lets the bound port selector show the cleared
                    // value.
                    if (value != startParentObject && IsUsedByEditor)
                    {
                        startChildObject = null;
                    }
                    startParentObject = value;
                    OnPropertyChanged("StartParentObject");
                    OnPropertyChanged("StartChildObject");
                    // PortChanged fires on every accepted assignment, even when the value is
                    // unchanged.
                    OnPortChanged(null);
                }

            }
        }

        public int? StartChildObject
        {
            get { return startChildObject; }
            set
            {
                if ((isSelectedConnection && IsUsedByEditor) || !IsUsedByEditor)
                {
                    startChildObject = value;
                    OnPropertyChanged("StartChildObject");
                    OnPortChanged(null);
                    // Only editor-mode changes revalidate immediately.
                    if (IsUsedByEditor)
                        CollectErrors();
                }
            }
        }

        public string TargetParentObject
        {
            get { return targetParentObject; }
            set
            {
                if ((isSelectedConnection && IsUsedByEditor) || !IsUsedByEditor)
                {
                    // Same rule as for the start end: a new target drive clears the target port in
                    // the editor.
                    if (value != targetParentObject && IsUsedByEditor)
                    {
                        targetChildObject = null;
                    }
                    targetParentObject = value;
                    OnPropertyChanged("TargetParentObject");
                    OnPropertyChanged("TargetChildObject");
                    OnPortChanged(null);
                }

            }
        }

        public int? TargetChildObject
        {
            get { return targetChildObject; }
            set
            {
                if ((isSelectedConnection && IsUsedByEditor) || !IsUsedByEditor)
                {
                    targetChildObject = value;
                    OnPropertyChanged("TargetChildObject");
                    OnPortChanged(null);
                    if (IsUsedByEditor)
                        CollectErrors();
                }
            }
        }

        public string Type
        {
            get { return type; }
            set
            {
                if (IsUsedByEditor)
                {
                    // With no previous type, isEditingConnection keeps its current value, which
                    // the editor constructor sets to true. Otherwise only a changed type resets.
                    if (type != null)
                    {
                        isEditingConnection = !type.Equals(value);
                    }

                    // Example: previous type Pump, new value Loop, connection selected:
                    // isEditingConnection becomes true, ResetValues clears everything, type
                    // becomes Loop, the last branch below clears both ends, and CollectErrors then
                    // reports all four endpoint fields. If the connection is unselected or the
                    // type is unchanged, the field keeps its old value.
                    if (isEditingConnection && isSelectedConnection)
                    {
                        ResetValues();
                        type = value;
                    }

                    // Runs only when the type was actually taken over above and the new value is
                    // not empty.
                    if (!string.IsNullOrEmpty(value) && (isEditingConnection && isSelectedConnection))
                    {
                        if (value.Equals("Pump") || value.Equals("Sampler"))
                        {
                            targetParentObject = string.Empty;
                            targetChildObject = null;
                        }
                        else if (value.Equals("Detector") || value.Equals("Column+Detector") || value.Equals("Waste"))
                        {
                            startParentObject = string.Empty;
                            startChildObject = null;
                        }
                        else
                        {
                            startParentObject = string.Empty;
                            targetParentObject = string.Empty;
                            startChildObject = null;
                            targetChildObject = null;
                        }
                        // Refreshes enabled flags, endpoints and port lists for bound controls
                        // after the endpoint reset.
                        Update();
                    }
                    // Validation runs in editor mode even when the value was not taken over.
                    CollectErrors();
                }
                else
                {
                    type = value;
                }
                // Raised on every path, so a bound control re-reads the stored type, which may
                // still be the old one.
                OnPropertyChanged("Type");
            }
        }

        public bool IsSelectedConnection
        {
            get { return isSelectedConnection; }
            set
            {
                isSelectedConnection = value;
                OnPropertyChanged("IsSelectedConnection");
            }
        }

        /// <summary>
        /// Switches the setters between plain storage and the editor rules; nothing in this class
        /// sets it to true.
        /// </summary>
        public bool IsUsedByEditor { get; set; }


        #endregion Properties

        #region Methods

        /// <summary>
        /// Raises change notifications for every endpoint-related property without altering state,
        /// so bound controls recompute enabled flags and port lists.
        /// </summary>
        public void Update()
        {
            OnPropertyChanged("IsEnabledStartParentObject");
            OnPropertyChanged("IsEnabledTargetParentObject");
            OnPropertyChanged("IsEnabledStartChildObject");
            OnPropertyChanged("IsEnabledTargetChildObject");
            OnPropertyChanged("StartParentObject");
            OnPropertyChanged("TargetParentObject");
            OnPropertyChanged("StartChildObject");
            OnPropertyChanged("TargetChildObject");
            OnPropertyChanged("SelectedStartPortList");
            OnPropertyChanged("SelectedTargetPortList");
        }

        /// <summary>
        /// Notifies only the four IsEnabled flags, which are computed from type.
        /// </summary>
        private void ClearEnable()
        {
            OnPropertyChanged("IsEnabledStartParentObject");
            OnPropertyChanged("IsEnabledTargetParentObject");
            OnPropertyChanged("IsEnabledStartChildObject");
            OnPropertyChanged("IsEnabledTargetChildObject");
        }

        private void ResetValues()
        {
            // type is nulled before ClearEnable, so handlers that read the IsEnabled flags during
            // those notifications get false for all four.
            type = null;
            ClearEnable();
            startParentObject = string.Empty;
            targetParentObject = string.Empty;
            startChildObject = null;
            targetChildObject = null;
            OnPropertyChanged("StartParentObject");
            OnPropertyChanged("TargetParentObject");
            OnPropertyChanged("StartChildObject");
            OnPropertyChanged("TargetChildObject");
        }

        public bool IsEnabledStartParentObject
        {
            get
            {
                // A null or blank type disables the start end, Pump and Sampler have no start end,
                // and every other type enables it.
                if (!type.IsNullOrWhiteSpace() && !type.Equals("Sampler") && !type.Equals("Pump"))
                    return true;
                return false;
            }
        }

        public bool IsEnabledStartChildObject
        {
            // The start port selector is enabled exactly when the start drive selector is.
            get { return IsEnabledStartParentObject; }
        }

        public List<int> SelectedStartPortList
        {
            get
            {
                // Matches the start drive by exact Name and takes the first match; no match,
                // including an empty start drive, yields a new empty list. valveInformations must
                // be assigned before this is read.
                var start = valveInformations.FirstOrDefault(x => x.Name.Equals(StartParentObject));
                if (start != null)
                {
                    return start.Ports;
                }
                return new List<int>();
            }
        }

        public List<int> SelectedTargetPortList
        {
            get
            {
                var target = valveInformations.FirstOrDefault(x => x.Name.Equals(TargetParentObject));
                if (target != null)
                {
                    return target.Ports;
                }
                return new List<int>();
            }
        }

        public bool IsEnabledTargetParentObject
        {
            get
            {
                // Detector, Column+Detector and Waste have no target end, a blank type disables it
                // too, and every other type enables it.
                if (!type.IsNullOrWhiteSpace() && !type.Equals("Detector") && !type.Equals("Column+Detector") && !type.Equals("Waste"))
                    return true;
                return false;
            }
        }

        public bool IsEnabledTargetChildObject
        {
            get { return IsEnabledTargetParentObject; }
        }

        #endregion Methods

        public ObservableCollection<Line> Lines { get; set; }

        public Point StartPoint { get; set; }

        /// <summary>
        /// The setter neither raises a notification nor recolours Lines; SetColor does the
        /// recolouring.
        /// </summary>
        public Color ConnectionColor
        {
            get { return connectionColor; }
            set
            {
                connectionColor = value;
            }
        }

        /// <summary>
        /// Gives each line its own new brush of the colour; ConnectionColor is left unchanged.
        /// </summary>
        public void SetColor(Color color)
        {
            foreach (var line in Lines)
            {
                line.Stroke = new SolidColorBrush(color);
            }
        }

        #region IDataErrorInfo
        /// <summary>
        /// Each lookup rebuilds all errors and raises ErrorsChanged, then returns the message
        /// stored under the property name or an empty string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                CollectErrors();

                if (!Errors.ContainsKey(columnName))
                    return string.Empty;

                return Errors[columnName];
            }
        }

        /// <summary>
        /// Not filled by CollectErrors; it holds whatever a caller assigns.
        /// </summary>
        public string Error { get; set; }

        public Dictionary<string, string> Errors { get; private set; }

        /// <summary>
        /// Rebuilds Errors from the current fields: an empty type gives a single Type error and
        /// stops, otherwise only the ends the type uses are checked. Example: type Detector, start
        /// drive V1, start port null gives one entry, StartChildObject. A whitespace-only type
        /// passes the empty check but disables every end, so it yields no errors.
        /// </summary>
        public void CollectErrors()
        {
            if (Errors == null)
                return;

            Errors.Clear();

            if (string.IsNullOrEmpty(type))
            {
                Errors.Add("Type", "Type must not be empty!");
                OnErrorsChanged(null);
                return;
            }

            if (type.Equals("Detector") || type.Equals("Column+Detector") || type.Equals("Waste"))
            {
                if (startParentObject.Equals(string.Empty) && IsEnabledStartParentObject)
                {
                    Errors.Add("StartParentObject", "Start Valve Drive must not be empty!");
                }
                // Equals on an empty Nullable<int> compared with null returns true, so this
                // detects a missing port without throwing.
                if (startChildObject.Equals(null) && IsEnabledStartChildObject)
                {
                    Errors.Add("StartChildObject", "Start port must not be empty or null!");
                }
            }
            else if (type.Equals("Pump") || type.Equals("Sampler"))
            {
                if (targetParentObject.Equals(string.Empty) && IsEnabledTargetParentObject)
                {
                    Errors.Add("TargetParentObject", "Target Valve Drive must not be empty!");
                }
                if (targetChildObject.Equals(null) && IsEnabledTargetChildObject)
                {
                    Errors.Add("TargetChildObject", "Target port must not be empty or null!");
                }
            }
            else
            {
                if (startParentObject.Equals(string.Empty) && IsEnabledStartParentObject)
                {
                    Errors.Add("StartParentObject", "Start Valve Drive must not be empty!");
                }
                if (startChildObject.Equals(null) && IsEnabledStartChildObject)
                {
                    Errors.Add("StartChildObject", "Start port must not be empty or null!");
                }
                if (targetParentObject.Equals(string.Empty) && IsEnabledTargetParentObject)
                {
                    Errors.Add("TargetParentObject", "Target Valve Drive must not be empty!");
                }
                if (targetChildObject.Equals(null) && IsEnabledTargetChildObject)
                {
                    Errors.Add("TargetChildObject", "Target port must not be empty or null!");
                }
            }

            OnErrorsChanged(null);
        }

        public string ErrorMarker
        {
            get { return errorMarker; }
            set
            {
                errorMarker = value;
                OnPropertyChanged("ErrorMarker");
            }
        }

        #endregion


        public event EventHandler ErrorsChanged;
        public event EventHandler PortChanged;
        /// <summary>
        /// Copies the delegate before the null check so an unsubscribe in between can't lead to a
        /// call on null.
        /// </summary>
        protected void OnErrorsChanged(EventArgs e)
        {
            EventHandler handler = ErrorsChanged;
            if (handler != null)
                handler(this, e);
        }

        protected void OnPortChanged(EventArgs e)
        {
            EventHandler handler = PortChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Write-only: replaces the list the port lookups search, without raising notifications.
        /// </summary>
        public List<SimpleValveInformation> ValveInformations
        {
            set { valveInformations = value; }
        }
    }

    static class StringExtensions
    {
        /// <summary>
        /// Treats null, empty and whitespace-only strings as blank; as an extension method it can
        /// be called on a null string.
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrEmpty(value) || string.IsNullOrEmpty(value.Trim());
        }
    }
}
