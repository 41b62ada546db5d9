/*
 * The constructor reflects over the public properties of Settings, places each one under every
 * group whose prefix its name starts with, and builds an editor for each supported type, recording
 * it in editors. The MIDI tab works on an XML deep copy of the mapping list and keeps a snapshot
 * of it. Apply reads every editor back, converts its value to the property's type and writes it,
 * and sets the mappings only if their XML differs from the snapshot. Cancel only closes, so
 * Settings.Actual stays untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using EnigmaSettings;
using MidiIO;

namespace eucSettingsForm
{
    /// <summary>
    /// Edits Settings.Actual: a tab page per group of settings (by the name's prefix) with an editor
    /// per setting of a plain type, and the MIDI mappings through eucMidiMappingSettings. OK writes
    /// the values to Settings.Actual (each change raises its PropertyChanged) and saves them;
    /// Cancel drops the edits. The sound-to-light settings have their own form.
    /// </summary>
    public class SettingsForm : Form
    {
        /// <summary>
        /// The first element is the tab title and the rest are name prefixes. The MIDI tab is
        /// recognised by its first prefix.
        /// </summary>
        private static readonly string[][] Groups =
        {
            new[] { "General", "GEN_", "APV_", "FAD_", "DBS_", "PGM_AUTO_" },
            new[] { "Art-Net", "ART_" },
            new[] { "DMX", "DMX_" },
            new[] { "MIDI", "MIDI_" },
            new[] { "Track detection", "SHAZAM_" },
            new[] { "Internet", "IU_", "GA_" },
        };

        /// <summary>
        /// Apply walks this map; it holds only properties that got an editor.
        /// </summary>
        private readonly Dictionary<PropertyInfo, Control> editors = new Dictionary<PropertyInfo, Control>();
        private readonly List<MidiMappingData> mappings;
        /// <summary>
        /// Taken after CheckColorTable has run, so that call's adjustments alone do not count as an
        /// edit.
        /// </summary>
        private readonly string mappingsXml;
        /// <summary>
        /// One control serves every mapping; the combo box switches which copy it edits.
        /// </summary>
        private readonly eucMidiMappingSettings.eucMidiMappingSettings midiMapping = new eucMidiMappingSettings.eucMidiMappingSettings { Name = "midiMapping" };

        public SettingsForm()
        {
            Text = "Settings";
            Size = new System.Drawing.Size(760, 640);
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (string[] group in Groups)
            {
                TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
                foreach (PropertyInfo p in typeof(Settings).GetProperties().Where(p => group.Skip(1).Any(p.Name.StartsWith)))
                {
                    // The editor shows the value at construction time; later changes to
                    // Settings.Actual do not reach it.
                    Control c = CreateEditor(p.PropertyType, p.GetValue(Settings.Actual));
                    // Types without an editor get no row.
                    if (c == null || p.Name == "GEN_LastRunCrashed")
                        continue;
                    c.Name = p.Name;
                    editors[p] = c;
                    // A property name ending in "Xml" is shown without that suffix.
                    table.Controls.Add(new Label { Text = p.Name.Replace("Xml", ""), AutoSize = true, Anchor = AnchorStyles.Left });
                    table.Controls.Add(c);
                }
                TabPage page = new TabPage(group[0]) { AutoScroll = true };
                page.Controls.Add(table);
                tabs.TabPages.Add(page);
                if (group[1] == "MIDI_")
                {
                    // The control edits copies; OK hands them to Settings.Actual.
                    ComboBox cbMapping = new ComboBox { Name = "cbMapping", DropDownStyle = ComboBoxStyle.DropDownList };
                    // Switching keeps the edits made to the previous copy, because each copy stays
                    // in mappings.
                    cbMapping.SelectedIndexChanged += (s, e) => midiMapping.MappingData = mappings[cbMapping.SelectedIndex];
                    table.Controls.Add(new Label { Text = "Mapping", AutoSize = true, Anchor = AnchorStyles.Left });
                    table.Controls.Add(cbMapping);
                    table.Controls.Add(midiMapping);
                    table.SetColumnSpan(midiMapping, 2);
                    // The XML round trip gives independent objects, so edits never touch the live
                    // list before OK.
                    mappings = Clone(Settings.Actual.MIDI_MAP_List);
                    for (int i = 0; i < mappings.Count; i++)
                    {
                        mappings[i].CheckColorTable();
                        cbMapping.Items.Add("MIDI " + (i + 1));
                    }
                    mappingsXml = Xml(mappings);
                    // Selecting the first mapping raises SelectedIndexChanged, which hands that
                    // copy to the shared control.
                    if (mappings.Count > 0)
                        cbMapping.SelectedIndex = 0;
                }
            }

            Button btnOK = new Button { Name = "btnOK", Text = "OK" };
            Button btnCancel = new Button { Text = "Cancel" };
            // The order matters: values are written to Settings.Actual before Settings.Save is
            // called.
            btnOK.Click += (s, e) => { Apply(); Settings.Save(); Close(); };
            btnCancel.Click += (s, e) => Close();
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private static Control CreateEditor(Type t, object value)
        {
            // bool is checked before the general primitive branch, and double and float are
            // checked before it too, so they get three decimal places instead of an integer range.
            if (t == typeof(bool))
                return new CheckBox { Checked = (bool)value, AutoSize = true };
            if (t.IsEnum)
            {
                ComboBox cb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
                cb.Items.AddRange(Enum.GetValues(t).Cast<object>().ToArray());
                cb.SelectedItem = value;
                return cb;
            }
            if (t == typeof(string))
                return new TextBox { Text = (string)value, Width = 400 };
            if (t == typeof(string[]))
                return new TextBox { Lines = (string[])value, Multiline = true, Width = 400, Height = 60 };
            if (t == typeof(double) || t == typeof(float))
                return new NumericUpDown { Minimum = -1000000, Maximum = 1000000, DecimalPlaces = 3, Value = Convert.ToDecimal(value) };
            if (t.IsPrimitive && t != typeof(char))
                return new NumericUpDown { Minimum = Convert.ToDecimal(t.GetField("MinValue").GetValue(null)), Maximum = Convert.ToDecimal(t.GetField("MaxValue").GetValue(null)), Value = Convert.ToDecimal(value), Width = 120 };
            return null;
        }

        /// <summary>
        /// Writes the edited values to Settings.Actual. Lists are set only when edited, as a new
        /// list always counts as a change.
        /// </summary>
        private void Apply()
        {
            foreach (KeyValuePair<PropertyInfo, Control> e in editors)
            {
                Type t = e.Key.PropertyType;
                object value;
                if (e.Value is CheckBox chk)
                    value = chk.Checked;
                else if (e.Value is ComboBox cb)
                    value = cb.SelectedItem;
                else if (e.Value is NumericUpDown nud)
                    value = Convert.ChangeType(nud.Value, t);
                else if (t == typeof(string[]))
                    value = ((TextBox)e.Value).Lines.Where(l => l != "").ToArray();
                else
                    value = e.Value.Text;
                // A string array counts as unchanged when its lines equal the current ones element
                // by element. For example, editing "a", "", "b" back to "a", "b" equals {"a","b"}
                // and is not written.
                if (!(value is string[] lines && lines.SequenceEqual((string[])e.Key.GetValue(Settings.Actual))))
                    e.Key.SetValue(Settings.Actual, value);
            }
            // Comparing the serialized text detects an edit in any mapping without comparing the
            // objects field by field.
            if (Xml(mappings) != mappingsXml)
                Settings.Actual.MIDI_MAP_List = mappings;
        }

        private static string Xml(List<MidiMappingData> list)
        {
            using (StringWriter w = new StringWriter())
            {
                new XmlSerializer(typeof(List<MidiMappingData>)).Serialize(w, list);
                return w.ToString();
            }
        }

        /// <summary>
        /// Only what XmlSerializer writes survives the copy: public read-write properties and
        /// fields.
        /// </summary>
        private static List<MidiMappingData> Clone(List<MidiMappingData> list)
        {
            using (StringReader r = new StringReader(Xml(list)))
                return (List<MidiMappingData>)new XmlSerializer(typeof(List<MidiMappingData>)).Deserialize(r);
        }
    }
}
