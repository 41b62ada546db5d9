using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

namespace EnigmaHardwareConfig
{
    /// <summary>
    /// Dialog zum editieren der Sktipte für die Standardprogramme
    /// </summary>
    public partial class EditStandardProgramScripts : Form
    {
        #region Variablen

        /// <summary>
        /// The caller's array. It is only written back on OK, into the same instance.
        /// </summary>
        private string[] ScriptsOuter;
        /// <summary>
        /// A working copy of the same length, so Cancel leaves the caller's scripts untouched.
        /// </summary>
        private string[] ScriptsIntern;

        #endregion

        #region Konstruktor
        public EditStandardProgramScripts(ref string[] data)
        {
            InitializeComponent();
            
            JalnoVia.Themes.SetControlColor(this, true);
            ScriptsOuter = data;
            ScriptsIntern = new string[ScriptsOuter.Length];
            ScriptsOuter.CopyTo(ScriptsIntern, 0);
            ScriptsToListBox();
            // This raises SelectedIndexChanged, which loads script 0. textBox1.Tag is still null,
            // so nothing is saved first.
            if (listBox1.Items.Count > 0)
                // select first item in list
                listBox1.SelectedIndex = 0;
        }
        #endregion

        #region Eventhandling

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            //last viewed item needs to be stored
            SaveActualScript();
            //all items needs to be transfered back 
            ScriptsIntern.CopyTo(ScriptsOuter, 0);
            Close();
        }
        #endregion

        /// <summary>
        /// Bereitet die ListBox vor
        /// </summary>
        private void ScriptsToListBox()
        {
            //ListBox leeren
            listBox1.Items.Clear();
            //Für alle PGMs den ListBox-Eintrag liefern
            for (int j = 0; j < ScriptsIntern.Length; j++)
                listBox1.Items.Add(GetPGMName(j));
        }

        /// <summary>
        /// aktualisiert die ListBox-Einträge
        /// </summary>
        /// <param name="index"></param>
        private void RefreshPGMName(int index)
        {
            //exists the requested item?
            if (listBox1.Items.Count > index)
            {
                //shouldn't throw an exception when not existend...
                listBox1.Items.RemoveAt(index);
                // Removing and reinserting forces the ListBox to show the new name string.
                listBox1.Items.Insert(index, GetPGMName(index));
            }
        }

        /// <summary>
        /// generiert einen Namen für das PGM
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetPGMName(int index)
        {
            //Name des PGMs, leer falls keiner gefunden wird
            string progName = string.Empty;
            //existiert ein Skript?
            if(ScriptsIntern[index] != null)
            {
                //Lese die einzelnen Zeilen
                string[] Lines = ScriptsIntern[index].Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                //durchsuche alle Zeilen
                for (int i = 0; i < Lines.Length; i++)
                {
                    //suche das Name-Tag
                    int pos = Lines[i].IndexOf("Name=");
                    //gefunden?
                    if(pos >= 0)
                    {
                        //Name des PGMs
                        progName = Lines[i].Substring(pos + 5, Lines[i].Length - pos - 5);
                        //und beende die Suche
                        break;
                    }
                }
            }
            // Uses the rest of the first line containing "Name=" anywhere. For example,
            // "Name=Chase" at index 0 gives "PGM 1: Chase", and a null script or no tag gives "PGM
            // 1: ".
            return "PGM " + (index + 1).ToString() + ": " + progName;
        }
        #region Eventhandling

        /// <summary>
        /// The save must come before the load, or edits to the previously shown script are lost.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //cast auf ListBox
            ListBox l = (ListBox)(sender);
            //changing the item? store old item first..
            SaveActualScript();
            //anderer Index gewählt
            if(l.SelectedIndex >= 0)
                //neuen index laden
                LoadScript(l.SelectedIndex);
        }

        /// <summary>
        /// bevor ein anderes Script geladen wird, muss das aktuelle gespeichert werden
        /// </summary>
        private void SaveActualScript()
        {
            //existiert eine programmnummer?
            if(textBox1.Tag != null)
            {
                //aktuell geöffnete Skript-Nummer merken / zurückladen
                int id = (int)textBox1.Tag;
                //Skript-Text speichern
                ScriptsIntern[id] = textBox1.Text;
            }
        }

        /// <summary>
        /// Lädt das Script des gewählten Index
        /// </summary>
        /// <param name="index"></param>
        private void LoadScript(int index)
        {
            //Textfeld leeren und Skript mit einheitlichen Zeilenumbrüchen laden
            textBox1.Text = string.Empty;
            // Single \n endings become \r\n for display, and SaveActualScript stores the text as
            // shown, so saved scripts end up with \r\n.
            if (ScriptsIntern[index] != null)
                textBox1.Text = Regex.Replace(ScriptsIntern[index], "(?<!\r)\n", "\r\n");
            //remember the program number for save-trigger
            textBox1.Tag = index;
        }

        /// <summary>
        /// Updates the list entry after editing, since a changed Name= line alters the displayed
        /// name.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            //Erzwinge ein Aktualisieren des Namens des aktuell geöffneten PGM in der ListBox
            if(listBox1.SelectedIndex >= 0)
                RefreshPGMName(listBox1.SelectedIndex);
        }

        private void EditStandardProgramScripts_Paint(object sender, PaintEventArgs e)
        {
            JalnoVia.Themes.DrawFormBorder(sender, e.Graphics);
        }
        #endregion

    }
}
