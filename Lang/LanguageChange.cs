/*
 * Switches the user interface culture and rewrites the texts of a form's controls and menu or tool
 * bar items from a fixed English and German table keyed by each element's Name. ChangeLanguage
 * sets the UI culture. ApplyLanguageToForm then reads that culture and walks the form's control
 * tree, going into tool strips and through their drop-down items, so ChangeLanguage has to run
 * first for a form to switch. Elements whose names are not in the table keep their text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Lang
{
    /// <summary>
    /// The language of the user interface: English or German texts of the main window's menus and
    /// tool bar, found by the controls' and items' names.
    /// </summary>
    public static class LanguageChange
    {
        /// <summary>
        /// Keys are the Name values of controls and tool strip items. Index 0 holds the English
        /// text and index 1 the German text, and both lookups index the array directly, so every
        /// entry needs both. A duplicate key makes the initializer throw when the class is first
        /// used, so items that show the same text under two names get two keys, as with the entries
        /// ending in 1. The ampersand marks the mnemonic letter.
        /// </summary>
        private static readonly Dictionary<string, string[]> Texts = new Dictionary<string, string[]>
        {
            // name: English, German
            { "dateiToolStripMenuItem", new[] { "&File", "&Datei" } },
            { "FileNewtoolStripMenuItem", new[] { "&New", "&Neu" } },
            { "öffnenToolStripMenuItem", new[] { "&Open...", "Ö&ffnen..." } },
            { "speichernToolStripMenuItem", new[] { "&Save", "&Speichern" } },
            { "speichernUnterToolStripMenuItem", new[] { "Save &as...", "Speichern &unter..." } },
            { "zuletztGeöffneteDateienToolStripMenuItem", new[] { "&Recent files", "&Zuletzt geöffnete Dateien" } },
            { "beendenToolStripMenuItem", new[] { "E&xit", "&Beenden" } },
            { "toolsToolStripMenuItem", new[] { "&Tools", "&Werkzeuge" } },
            { "dMXDatenAnzeigenToolStripMenuItem", new[] { "DMX data view", "DMX-Daten anzeigen" } },
            { "hardwareKonfigurationToolStripMenuItem", new[] { "Hardware configuration", "Hardwarekonfiguration" } },
            { "hardwareKonfigurationToolStripMenuItem1", new[] { "Hardware configuration", "Hardwarekonfiguration" } },
            { "audioKonfigurationToolStripMenuItem", new[] { "Sound to light settings", "Sound-to-Light-Einstellungen" } },
            { "audioKonfigurationToolStripMenuItem1", new[] { "Sound to light settings", "Sound-to-Light-Einstellungen" } },
            { "showActiveProgramsToolStripMenuItem", new[] { "Active programs", "Aktive Programme" } },
            { "effectDesignerToolStripMenuItem", new[] { "Effect designer", "Effekt-Designer" } },
            { "showProgramEditToolStripMenuItem", new[] { "Program edit", "Programme bearbeiten" } },
            { "faderPanelToolStripMenuItem", new[] { "Fader panel", "Fader-Panel" } },
            { "masterProgramEditToolStripMenuItem", new[] { "Master program edit", "Master-Programme bearbeiten" } },
            { "userToolStripMenuItem", new[] { "&User", "&Benutzer" } },
            { "noneToolStripMenuItem", new[] { "None", "Keiner" } },
            { "standardUserToolStripMenuItem", new[] { "Standard user", "Standardbenutzer" } },
            { "programmerToolStripMenuItem", new[] { "Programmer", "Programmierer" } },
            { "administratorToolStripMenuItem", new[] { "Administrator", "Administrator" } },
            { "SpecialToolStripMenuItem", new[] { "&Special", "&Spezial" } },
            { "editSettingsToolStripMenuItem", new[] { "Settings", "Einstellungen" } },
            { "exportAllProgramsToolStripMenuItem", new[] { "Export all programs", "Alle Programme exportieren" } },
            { "resetMIDITimeoutErrorToolStripMenuItem", new[] { "Reset MIDI timeout error", "MIDI-Timeout-Fehler zurücksetzen" } },
            { "startAutostartProgramsToolStripMenuItem", new[] { "Start autostart programs", "Autostart-Programme starten" } },
            { "shazamToolStripMenuItem", new[] { "Track list", "Titelliste" } },
            { "showChuckNorrisFactToolStripMenuItem", new[] { "Chuck Norris fact", "Chuck-Norris-Fakt" } },
            { "helpToolStripMenuItem", new[] { "&Help", "&Hilfe" } },
            { "showDMXThreadInfoToolStripMenuItem", new[] { "DMX thread info", "DMX-Thread-Info" } },
            { "internetUpdateToolStripMenuItem", new[] { "Internet update", "Internet-Update" } },
            { "showLogfileToolStripMenuItem", new[] { "Show log file", "Logdatei anzeigen" } },
            { "showBackupFilesToolStripMenuItem", new[] { "Show backup files", "Sicherungsdateien anzeigen" } },
            { "showLicenseInformationToolStripMenuItem", new[] { "License information", "Lizenzinformationen" } },
            { "upgradeLicenseToolStripMenuItem", new[] { "Upgrade license", "Lizenz erweitern" } },
            { "startTeamViewerToolStripMenuItem", new[] { "Start remote support", "Fernwartung starten" } },
            { "openHelpfileToolStripMenuItem", new[] { "Help file", "Hilfedatei" } },
            { "languageToolStripMenuItem", new[] { "&Language", "&Sprache" } },
            { "englishToolStripMenuItem", new[] { "English", "English" } },
            { "germanToolStripMenuItem", new[] { "Deutsch", "Deutsch" } },
            { "tsbtnDMXDataView", new[] { "DMX data view", "DMX-Daten anzeigen" } },
            { "toolStripDropDownButton1", new[] { "DMX interfaces", "DMX-Interfaces" } },
            { "connectDMXToolStripMenuItem", new[] { "Connect DMX", "DMX verbinden" } },
            { "disconnectDMXToolStripMenuItem", new[] { "Disconnect DMX", "DMX trennen" } },
            { "tsbtnBlackoutMaster", new[] { "Blackout", "Blackout" } },
            { "toolStripButton1", new[] { "Configuration", "Konfiguration" } },
            { "toolStripButtonFaderPanel", new[] { "Fader panel", "Fader-Panel" } },
            { "toolStripButtonActivePrograms", new[] { "Active programs", "Aktive Programme" } },
            { "toolStripButtonShowHideProgramEdit", new[] { "Program edit", "Programme bearbeiten" } },
            { "toolStripButtonChuckNorris", new[] { "Chuck Norris fact", "Chuck-Norris-Fakt" } },
        };

        /// <summary>
        /// Sets the user interface language ("en", "de") of this and of new threads.
        /// </summary>
        public static void ChangeLanguage(string language)
        {
            // An unknown culture name makes the CultureInfo constructor throw before anything is
            // changed.
            CultureInfo culture = new CultureInfo(language);
            // Only the UI culture changes. CurrentCulture, and with it number and date formatting,
            // keeps its setting.
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }

        /// <summary>
        /// Gives the form's controls and menu/tool bar items the texts of the current language.
        /// </summary>
        public static void ApplyLanguageToForm(Form form)
        {
            // Open forms change only when this is called, because ChangeLanguage alone touches no
            // control. Only a German UI culture selects index 1. A regional culture such as de-CH
            // still gives de, and any other language, French for example, falls back to English.
            ApplyToControls(form.Controls, Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de" ? 1 : 0);
        }

        /// <summary>
        /// Walks the control tree depth first: each control's own text, then the items of a tool
        /// strip, then the child controls, so texts inside nested panels and containers are reached
        /// as well.
        /// </summary>
        private static void ApplyToControls(Control.ControlCollection controls, int language)
        {
            foreach (Control c in controls)
            {
                // A name with no entry in the table keeps the text it already has.
                if (Texts.TryGetValue(c.Name, out string[] text))
                {
                    c.Text = text[language];
                }
                // Tool strip items are not controls and are not in the Controls collection, so
                // they need their own walk. MenuStrip and StatusStrip derive from ToolStrip and
                // are covered by this test.
                if (c is ToolStrip ts)
                {
                    ApplyToItems(ts.Items, language);
                }
                // Child controls are visited for every control, whether or not it had a table
                // entry.
                ApplyToControls(c.Controls, language);
            }
        }

        /// <summary>
        /// Gives each item its text and recurses into drop-down lists, so submenus of any depth are
        /// reached.
        /// </summary>
        private static void ApplyToItems(ToolStripItemCollection items, int language)
        {
            foreach (ToolStripItem item in items)
            {
                if (Texts.TryGetValue(item.Name, out string[] text))
                {
                    item.Text = text[language];
                }
                // Menu items, drop-down buttons and split buttons derive from
                // ToolStripDropDownItem, so their sub-items are visited here.
                if (item is ToolStripDropDownItem dropDown)
                {
                    ApplyToItems(dropDown.DropDownItems, language);
                }
            }
        }
    }
}
