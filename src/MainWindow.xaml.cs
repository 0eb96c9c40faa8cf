/*
 * A window that copies a chosen game world folder into timestamped backup folders at a fixed
 * interval. The list of worlds comes from the subfolders of the saves folder inside .minecraft
 * under roaming application data. Start makes one copy at once, then a one-second DispatcherTimer
 * updates a countdown and calls backup again each time the interval has passed. The fields
 * selectedPath, lastBackup, backupTimeSpan and lastBackupDirectoryPath carry the run's state
 * between these handlers. A settings.ini file in application data always keeps the language and,
 * when asked, the form's values, and it is written on first run, on a language switch and on
 * close. The translation dictionaries must be filled before any lookup, so form_Loaded calls
 * initializeDictionaries first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Globalization;

namespace Minecraft_backupper
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Either "en" or "cz"; the slider text, the backup folder date format and the language
        /// toggle all branch on it.
        /// </summary>
        string lang = "en";
        Dictionary<string, string> CZdictionary = new Dictionary<string, string>();
        Dictionary<string, string> ENdictionary = new Dictionary<string, string>();
        /// <summary>
        /// Points at CZdictionary or ENdictionary; every lookup of visible text goes through this
        /// reference, so switching language only reassigns it.
        /// </summary>
        Dictionary<string, string> dictionary;
        string selectedPath = "";
        /// <summary>
        /// Set by noWorldFound; refreshPathInfo reads it to keep Start disabled, and setLanguage
        /// reads it to rebuild the placeholder entry.
        /// </summary>
        bool boolNoWorldFound = false;
        DispatcherTimer timer = new DispatcherTimer();
        TimeSpan backupTimeSpan;
        /// <summary>
        /// Time of the latest copy; the countdown and the "due" test in timer_Tick are both
        /// measured from it.
        /// </summary>
        DateTime lastBackup;
        /// <summary>
        /// Folder made by the latest backup in the current run; "" means there is nothing yet to
        /// delete in save-last mode.
        /// </summary>
        string lastBackupDirectoryPath = "";
        public MainWindow()
        {
            InitializeComponent();
        }

        private void form_Loaded(object sender, RoutedEventArgs e)
        {
            initializeDictionaries();
            bool formRestored = false;
            int savedWorld = -1;
            // The same settings path is built again in buttonLanguage_Click and form_Closed, and
            // those three places must agree on it.
            string settingsPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Minecraft backupper"), "settings.ini");
            if (File.Exists(settingsPath))
            {
                Dictionary<string, string> dict = readINI(settingsPath);
                lang = dict["lang"];
                if (lang == "cz")
                    dictionary = CZdictionary; 
                else
                    dictionary = ENdictionary;
                // The keepFilled key is only written by form_Closed along with world, dir,
                // interval and keepAll, so its presence means those keys can be read.
                if(dict.ContainsKey("keepFilled"))
                {
                    // Kept as an index and applied only at the end, because the combo box is not
                    // filled until the saves folder has been scanned.
                    savedWorld = Convert.ToInt32(dict["world"]);
                    formRestored = true;
                    selectedPath = dict["dir"];
                    // boolNoWorldFound is still false here, so Start may be enabled for a saved
                    // path; noWorldFound below disables it again if no world exists.
                    refreshPathInfo();
                    // The slider value is an index into the 32-entry interval tables, not a number
                    // of seconds.
                    sliderInterval.Value = Convert.ToInt32(dict["interval"]);
                    refreshSliderInfo();
                    if (dict["keepAll"] == "true") radioButtonSaveAll.IsChecked = true; else radioButtonSaveLast.IsChecked = true;
                    checkBoxKeepFilled.IsChecked = true;
                }
            }
            else
            {

                // On first run a Czech culture ("cs" or "cs-CZ") selects Czech, and any other
                // culture selects English.
                if (System.Globalization.CultureInfo.CurrentCulture.ToString() == "cs" || System.Globalization.CultureInfo.CurrentCulture.ToString() == "cs-CZ")
                {
                    lang = "cz";
                    dictionary = CZdictionary;
                }
                else
                    dictionary = ENdictionary;
                string settingsDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Minecraft backupper");
                if (!Directory.Exists(settingsDirPath))
                    Directory.CreateDirectory(settingsDirPath);
                // The first settings file holds only the language, so the next start skips the
                // form restore.
                using (StreamWriter writer = new StreamWriter(settingsPath, false, Encoding.Default))
                {
                    writer.WriteLine("lang=" + lang);
                }
            }
            // The language must be applied before the world list is built, because noWorldFound
            // reads the placeholder text from the dictionary.
            setLanguage();
            string savesPath =  Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".minecraft"), "saves");
            if (Directory.Exists(savesPath))
            {
                // Each subfolder of saves is listed as a world by its folder name, and backup
                // later joins that name back onto the saves path.
                string[] dir = Directory.GetDirectories(savesPath);
                if (dir.Length == 0)
                    noWorldFound();
                else
                {
                    foreach (string path in dir)
                    {
                        comboBoxWorld.Items.Add(Path.GetFileName(path));
                    }

                }
            }
            else
                noWorldFound();            

            // Without a saved form, or when the saved index is no longer in the list, the first world
            // is selected; in the no-world case that is the placeholder entry.
            if(!formRestored || savedWorld < 0 || savedWorld >= comboBoxWorld.Items.Count)
                comboBoxWorld.SelectedIndex = 0;
            else
                comboBoxWorld.SelectedIndex = savedWorld;
        }

        /// <summary>
        /// Reads key=value lines. Everything after the first "=" is the value, a repeated key
        /// throws on Add, and lines without "=" are skipped.
        /// </summary>
        private Dictionary<string, string> readINI(string path)
        {
            string content = "";
            // With BOM detection on, a byte order mark at the start of the file overrides the
            // default encoding.
            using (StreamReader sr = new StreamReader(path, System.Text.Encoding.Default, true))
            {
                content = sr.ReadToEnd();
            }
            // Turning CRLF into "\n" lets a single Split on '\n' handle the lines; lines that are
            // empty after this have no "=" and are skipped.
            content = content.Replace(System.Environment.NewLine, "\n");
            string[] lines = content.Split('\n');
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (string line in lines)
            {
                if (line.Contains("="))
                {
                    // Splitting into at most 2 parts keeps any later "=" in the value, so a path
                    // such as a=b survives.
                    string[] parts = line.Split(new char[] { '=' }, 2);
                    dict.Add(parts[0], parts[1]);
                }
            }
            return dict;
        }

        /// <summary>
        /// Shows the localized placeholder as the only item and disables every input and Start,
        /// leaving only the language button usable.
        /// </summary>
        private void noWorldFound()
        {
            comboBoxWorld.Items.Add(dictionary["No world found"]);
            comboBoxWorld.IsEnabled = false;
            buttonBrowse.IsEnabled = false;
            sliderInterval.IsEnabled = false;
            radioButtonSaveAll.IsEnabled = false;
            radioButtonSaveLast.IsEnabled = false;
            labelWorld.IsEnabled = false;
            labelDirectory.IsEnabled = false;
            labelInterval.IsEnabled = false;
            textBlockPath.SetValue(Control.ForegroundProperty, Brushes.Gray);
            labelSlider.IsEnabled = false;
            buttonStartStop.IsEnabled = false;
            checkBoxKeepFilled.IsEnabled = false;
            boolNoWorldFound = true;
        }

        private void sliderInterval_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            refreshSliderInfo();
        }

        /// <summary>
        /// The two tables are indexed by the slider value cast to int, and they match timeSpans in
        /// buttonStartStop_Click entry by entry (32 each), so the slider must stay within 0 to 31.
        /// For example, value 5 shows "1 minute" and runs a backup every 60 seconds.
        /// </summary>
        private void refreshSliderInfo()
        {
            string[] sliderNames = { "5 seconds", "10 seconds", "15 seconds", "30 seconds", "45 seconds", "1 minute",
                                        "1 minute, 30 seconds", "2 minutes", "2 minutes, 30 seconds", "3 minutes", "3 minutes, 30 seconds", "4 minutes",
                                        "4 minutes, 30 seconds", "5 minutes", "6 minutes", "7 minutes", "8 minutes", "9 minutes", "10 minutes",
                                        "12 minutes", "15 minutes", "20 minutes", "25 minutes", "30 minutes", "35 minutes", "40 minutes", "45 minutes",
                                        "1 hour", "1 hour, 15 minutes", "1 hour, 30 minutes", "1 hour, 45 minutes", "2 hours"};
            string[] sliderNamesCZ = { "5 sekund", "10 sekund", "15 sekund", "30 sekund", "45 sekund", "1 minuta", "1 minuta, 30 sekund", "2 minuty",
                                        "2 minuty, 30 sekund", "3 minuty", "3 minuty, 30 sekund", "4 minuty", "4 minuty, 30 sekund", "5 minut", "6 minut", "7 minut",
                                        "8 minut", "9 minut", "10 minut", "12 minut", "15 minut", "20 minut", "25 minut", "30 minut", "35 minut", "40 minut", "45 minut",
                                        "1 hodina", "1 hodina, 15 minut", "1 hodina, 30 minut", "1 hodina, 45 minut", "2 hodiny" };
            labelSlider.Content = sliderNames[(int)sliderInterval.Value];
            if (lang == "cz")
                labelSlider.Content = sliderNamesCZ[(int)sliderInterval.Value];
        }

        private void buttonBrowse_Click(object sender, RoutedEventArgs e)
        {
            
            // A new dialog is created on each click, so cancelling leaves its SelectedPath empty;
            // that clears the earlier choice and disables Start.
            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowser.ShowDialog();
            selectedPath = folderBrowser.SelectedPath;
            refreshPathInfo();
        }

        private void refreshPathInfo()
        {
            // The start button is enabled only once a backup directory has been chosen, and never
            // when no world was found.
            if(selectedPath == "")
            {
                buttonStartStop.IsEnabled = false;
                textBlockPath.Text = dictionary["no directory selected"];
            }
            
            else
            {
                buttonStartStop.IsEnabled = !boolNoWorldFound;
                textBlockPath.Text = selectedPath;
            }
        }

        private void buttonStartStop_Click(object sender, RoutedEventArgs e)
        {
            // The enabled state of the world combo box serves as the run flag: enabled means idle,
            // so this branch starts a run.
            if (comboBoxWorld.IsEnabled)
            {
                comboBoxWorld.IsEnabled = false;
                buttonBrowse.IsEnabled = false;
                sliderInterval.IsEnabled = false;
                radioButtonSaveAll.IsEnabled = false;
                radioButtonSaveLast.IsEnabled = false;
                labelWorld.IsEnabled = false;
                labelDirectory.IsEnabled = false;
                labelInterval.IsEnabled = false;
                textBlockPath.SetValue(Control.ForegroundProperty, Brushes.Gray);
                labelSlider.IsEnabled = false;
                // The window height is fixed at 280 while running and at 230 when stopped.
                form.MaxHeight = 280;
                form.MinHeight = 280;
                form.Height = 280;
                buttonLanguage.IsEnabled = false;
                checkBoxKeepFilled.IsEnabled = false;
                buttonStartStop.Content = dictionary["Stop backupping"];

                timer.Tick += new EventHandler(timer_Tick);
                // The timer ticks every second to refresh the countdown; whether a backup is due
                // is decided inside each tick, not by this interval.
                timer.Interval = new TimeSpan(0, 0, 1);
                int[] timeSpans = { 5, 10, 15, 30, 45, 60, 90, 120, 150, 180, 210, 240, 270, 300, 360,
                                    420, 480, 540, 600, 720, 900, 1200, 1500, 1800, 2100, 2400, 2700,
                                    3600, 4500, 5400, 6300, 7200};
                // Example: slider index 13 reads 300, so backups come every 5 minutes.
                backupTimeSpan = TimeSpan.FromSeconds(timeSpans[(int)sliderInterval.Value]);
                // The time is cut to whole seconds, so the first countdown starts on a second
                // boundary.
                lastBackup = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                // The status line is built from the timeinfo1 to timeinfo5 pieces in order, with
                // the times filled in between; elapsed starts at "0:00" and the remaining time is
                // the whole interval.
                textBlockTimeInfo.Text = dictionary["timeinfo1"] +
                                         lastBackup.ToString("HH:mm") +
                                         dictionary["timeinfo2"] + "0:00" +
                                         dictionary["timeinfo3"] + (lastBackup + backupTimeSpan).ToString("HH:mm") +
                                         dictionary["timeinfo4"] + formatTimeSpan(backupTimeSpan) + dictionary["timeinfo5"];
                
                // The first copy runs at once, before the timer starts, so a run always begins
                // with a backup.
                backup();
                timer.Start();

            }
            else
            {
                comboBoxWorld.IsEnabled = true;
                buttonBrowse.IsEnabled = true;
                sliderInterval.IsEnabled = true;
                radioButtonSaveAll.IsEnabled = true;
                radioButtonSaveLast.IsEnabled = true;
                labelWorld.IsEnabled = true;
                labelDirectory.IsEnabled = true;
                labelInterval.IsEnabled = true;
                textBlockPath.SetValue(Control.ForegroundProperty, Brushes.Black);
                labelSlider.IsEnabled = true;
                form.MaxHeight = 230;
                form.MinHeight = 230;
                form.Height = 230;
                buttonLanguage.IsEnabled = true;
                checkBoxKeepFilled.IsEnabled = true;
                buttonStartStop.Content = dictionary["Start backupping"];
                timer.Stop();
                // Clearing this keeps the next run's save-last mode from deleting the final backup
                // of this run.
                lastBackupDirectoryPath = "";
            }
        }

        /// <summary>
        /// Gives total minutes and two-digit seconds, with hours folded into minutes: 90 seconds
        /// gives "1:30", and 1 hour 15 minutes gives "75:00". Days are not counted.
        /// </summary>
        private string formatTimeSpan(TimeSpan tspan)
        {
            string s = (tspan.Hours * 60 + tspan.Minutes) + ":";
            if (tspan.Seconds < 10)
                s += "0";
            s += tspan.Seconds;
            return s;
        }

        private void timer_Tick(object sender, EventArgs e)
        {

            DateTime actualTime = DateTime.Now;
            DateTime countdownStart;
            // The next backup is due when the time left, with one extra second added, is under one
            // second, or already past when a copy took longer than the interval. With a 5 second
            // interval started at 10:00:00, this is true at the tick near 10:00:05, and lastBackup
            // then moves to that tick's time.
            if ((lastBackup.AddSeconds(1) + backupTimeSpan) - DateTime.Now < TimeSpan.FromSeconds(1))
            {
                lastBackup = actualTime;
                backup();
                countdownStart = lastBackup;
            }
            else
            {
                // Outside a backup tick, the countdown is measured from one second after
                // lastBackup. With a 60 second interval, lastBackup at 10:00:00 and a tick at
                // 10:00:20.3, elapsed shows "0:20" and remaining is 60 − 19.3 = 40.7 s, shown as
                // "0:40".
                if (DateTime.Now != lastBackup)
                    countdownStart = lastBackup.AddSeconds(1);
                else
                    countdownStart = lastBackup;
            }
            textBlockTimeInfo.Text = dictionary["timeinfo1"] + 
                                     lastBackup.ToString("HH:mm") + 
                                     dictionary["timeinfo2"] + formatTimeSpan(actualTime - lastBackup) + 
                                     dictionary["timeinfo3"] + (lastBackup + backupTimeSpan).ToString("HH:mm") + 
                                     dictionary["timeinfo4"] + formatTimeSpan(backupTimeSpan - (actualTime - countdownStart)) + 
                                     dictionary["timeinfo5"];
        }

        private void backup()
        {
            // In save-last mode the previous backup of this run is deleted with all its contents
            // before the new copy is made, so only one copy is kept.
            if ((bool)radioButtonSaveLast.IsChecked && lastBackupDirectoryPath != "")
            {
                Directory.Delete(lastBackupDirectoryPath, true);
            }
            // All backups of a world go into "<world> - backups" inside the chosen directory, and
            // that folder is created on first use.
            string worldBackups = comboBoxWorld.SelectedValue.ToString() + " - " + dictionary["backups"];
            string worldBackupsPath = Path.Combine(selectedPath, worldBackups);
            if (!Directory.Exists(worldBackupsPath))
                Directory.CreateDirectory(worldBackupsPath);
            // The folder name holds the time down to the second, so two backups started within the
            // same second get the same name. Dashes, not the culture's date separator, keep a slash
            // out of the name.
            string format = "M-d-yyyy h.mm.ss tt";
            if (lang == "cz")
                format = "d.M.yyyy H.mm.ss";
            // The name joins the world name, the localized word "backup" and the current time; in
            // English a time part looks like "3.05.09 PM".
            string backupDirectoryPath = Path.Combine(worldBackupsPath, comboBoxWorld.SelectedValue.ToString() +  " - " + dictionary["backup"] + " - " + DateTime.Now.ToString(format));
            string saveDirectoryPath = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".minecraft"), "saves"),comboBoxWorld.SelectedValue.ToString());
            directoryCopy(saveDirectoryPath, backupDirectoryPath);
            // Recorded only after directoryCopy returns, so a copy that throws is never deleted by
            // the next save-last backup.
            lastBackupDirectoryPath = backupDirectoryPath;
        }

        /// <summary>
        /// Copies the files of each folder and then recurses into its subfolders, creating each
        /// destination folder as needed.
        /// </summary>
        private void directoryCopy(string sourceDirName, string destDirName)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }
            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // With overwrite set to false, a file that already exists at the destination makes
                // CopyTo throw, which stops the whole copy.
                file.CopyTo(temppath, false);
            }
            foreach (DirectoryInfo subdir in dirs)
            {
                string temppath = Path.Combine(destDirName, subdir.Name);
                directoryCopy(subdir.FullName, temppath);
            }
            
        }

        private void buttonLanguage_Click(object sender, RoutedEventArgs e)
        {
            if (lang == "cz")
            {
                lang = "en";
                dictionary = ENdictionary;                
            }
            else
            {
                lang = "cz";
                dictionary = CZdictionary;
            }
            // The file is rewritten with only the language line; form_Closed writes the form
            // values again if the keep-filled box is checked.
            string settingsPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Minecraft backupper"), "settings.ini");
            using (StreamWriter writer = new StreamWriter(settingsPath, false, Encoding.Default))
            {
                writer.WriteLine("lang=" + lang);
            }
            setLanguage();

        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so the two dictionaries are filled only once,
        /// from form_Loaded.
        /// </summary>
        private void addToDictionaries(string key, string czechText, string englishText)
        {
            CZdictionary.Add(key, czechText);
            ENdictionary.Add(key, englishText);
        }

        private void initializeDictionaries()
        {
            // Keys that match a control's Name are applied by setLanguage; the other keys are
            // looked up directly in code.
            addToDictionaries("labelWorld", "Zálohovat svět", "World to backup");
            addToDictionaries("labelDirectory", "Složka na zálohy", "Backup directory");
            addToDictionaries("buttonBrowse", "Procházet", "Browse");
            addToDictionaries("labelInterval", "Interval zálohování", "Backup interval");
            addToDictionaries("radioButtonSaveAll", "Ponechávat všechny zálohy", "Keep all backups saved");
            addToDictionaries("radioButtonSaveLast", "Ukládat jen poslední zálohu", "Save only last backup");
            addToDictionaries("textBlockRunning", "Probíhá zálohování. Zastavíš to kliknutím na tlačítko zastavit nebo zavřením tohoto okna.", "Backupping is running now. You can stop it by clicking the stop button or closing this window.");
            // In each language the button text offers the other language, since a click switches
            // to it.
            addToDictionaries("buttonLanguage", "Turn on english", "Přepnout do češtiny");
            addToDictionaries("buttonStartStop", "Spustit zálohování", "Start backupping");
            addToDictionaries("no directory selected", "nevybrána žádná složka", "no directory selected");
            addToDictionaries("Minecraft backupper", "Zálohovač Minecraftu 1.0 od Melsazo Zenvitor", "Minecraft backupper 1.0 by Bramerio Valnoto");
            addToDictionaries("No world found", "Nenalezen žádný svět", "No world found");
            addToDictionaries("Start backupping", "Spustit zálohování", "Start backupping");
            addToDictionaries("backup", "záloha", "backup");
            addToDictionaries("backups", "zálohy", "backups");
            addToDictionaries("Stop backupping", "Zastavit zálohování", "Stop backupping");
            addToDictionaries("checkBoxKeepFilled", "Po zavření nechat okno vyplněné", "Keep form filled after closing");
            // timeinfo1 to timeinfo5 are the fixed pieces placed between the times in the status
            // line, used in this order.
            addToDictionaries("timeinfo1", "Poslední záloha v ", "Last backup at ");
            addToDictionaries("timeinfo2", " (před ", " (before ");
            addToDictionaries("timeinfo3", " minutami), další v ", " minutes), next at ");
            addToDictionaries("timeinfo4", " (za ", " (in ");
            addToDictionaries("timeinfo5", " minut).", " minutes).");
        }

        private void setLanguage()
        {
            // Each grid child whose Name is a key gets its text; a child with no matching key
            // throws KeyNotFoundException, and the empty catch skips it.
            foreach (FrameworkElement element in grid.Children)
            {
                try
                {
                    if (element is Button) ((Button)element).Content = dictionary[element.Name];
                    if (element is Label) ((Label)element).Content = dictionary[element.Name];
                    if (element is RadioButton) ((RadioButton)element).Content = dictionary[element.Name];
                    if (element is TextBlock) ((TextBlock)element).Text = dictionary[element.Name];
                    if (element is CheckBox) ((CheckBox)element).Content = dictionary[element.Name];
                }
                catch { }
            }
            form.Title = dictionary["Minecraft backupper"];
            // The slider text, the path text and the placeholder item are set in code rather than
            // by Name, so they are refreshed here one by one.
            refreshSliderInfo();
            refreshPathInfo();
            if (boolNoWorldFound)
            {
                comboBoxWorld.Items.Clear();
                comboBoxWorld.Items.Add(dictionary["No world found"]);
                comboBoxWorld.SelectedIndex = 0;
            }
        }

        private void form_Closed(object sender, EventArgs e)
        {
            string settingsPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Minecraft backupper"), "settings.ini");
            // With keep-filled checked, all six keys that form_Loaded reads are saved; keepAll is
            // lowercased to "true" or "false" to match the load-time compare.
            if ((bool)checkBoxKeepFilled.IsChecked)
            {
                using (StreamWriter writer = new StreamWriter(settingsPath, false, Encoding.Default))
                {
                    writer.WriteLine("lang=" + lang);
                    writer.WriteLine("world=" + comboBoxWorld.SelectedIndex);
                    writer.WriteLine("dir=" + selectedPath);
                    writer.WriteLine("interval=" + sliderInterval.Value);
                    writer.WriteLine("keepAll=" + radioButtonSaveAll.IsChecked.ToString().ToLower());
                    writer.WriteLine("keepFilled=true");

                }
            }
            else
            {
                // Without keep-filled only the language is kept, so the next start shows an empty
                // form.
                using (StreamWriter writer = new StreamWriter(settingsPath, false, Encoding.Default))
                {
                    writer.WriteLine("lang=" + lang);
                }
            }
        }
    }
}
