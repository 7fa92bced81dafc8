/*
 * Backs up game save folders listed in an Access database into the folder held in the backuppath
 * setting, either for every listed game or for the one picked in the game list. On load, a
 * background task reads the gamecentral table and fills the game list. It also sets the progress
 * bar's maximum to the number of rows whose save path is not "NOT SET". Each backup handler
 * disables both backup controls, queries the table on a worker thread, and copies each save folder
 * with the recursive DirectoryCopy, posting every log line and progress step back through
 * Dispatcher.Invoke. A finally block re-enables the controls, and a continuation on the UI thread
 * fills the bar when nothing failed and hides the running indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using System.IO;
using Elysium;
using Elysium.Controls;
using Elysium.Notifications;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.Threading;

namespace WGM
{
    public partial class PageBackup : Page
    {
        /// <summary>
        /// Both backup handlers' worker threads write these fields for each row. The UI delegates
        /// read them during a synchronous Dispatcher.Invoke, so they show the row that was just
        /// assigned.
        /// </summary>
        string
            savepath = "",
            gamename = "";
        public PageBackup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backs up every game whose save path is not "NOT SET", in gamename order, to
        /// backuppath\gamename\. Failures are counted in a local that both the finally block and
        /// the continuation read.
        /// </summary>
        private void button_backup_Click(object sender, RoutedEventArgs e)
        {
            listbox_log.Items.Clear();
            button_backup.IsEnabled = false;
            // Both backups share the savepath field, so neither starts while the other runs.
            menuitem_selected.IsEnabled = false;
            pb_backup.Value = 0;
            pb_backup_running.Visibility = Visibility.Visible;
            // Both the task and its continuation capture this count; the continuation runs only
            // after the task has ended, so it sees the final value.
            int failed = 0;

            var conn = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + System.AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\gamesdb.mdb");
            Task t = Task.Factory.StartNew(() =>
            {
                // Throughout this page, column 1 is read as the game name and column 2 as its save
                // path.
                string query = "SELECT * FROM gamecentral ORDER BY gamename";
                OleDbCommand command = new OleDbCommand(query, conn);
                // Open and ExecuteReader sit before the try, so if either throws, the finally
                // block does not run and the task ends faulted while the continuation still runs.
                conn.Open();
                OleDbDataReader reader = command.ExecuteReader();

                // Invoke blocks the worker until the UI thread has run the delegate, so log lines
                // appear in the order the worker posts them.
                Dispatcher.Invoke(
                        (ThreadStart)delegate
                        {
                            listbox_log.Items.Add("Backup to " + Properties.Settings.Default.backuppath + " has started");
                            NotificationManager.TryPushAsync("Backup to " + Properties.Settings.Default.backuppath, "Has been started");
                            // Selecting the last item and scrolling to it keeps the newest log
                            // entry in view; the same pair follows every Add on this page.
                            listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                            listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                            listbox_log.Items.Add("");
                            listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                            listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                        }
                    );
                try
                {
                    while (reader.Read())
                    {
                        // A game that fails is logged and counted, and the next game is still
                        // copied.
                        try
                        {
                            // GetString throws on a null column, which lands in the per-game catch
                            // and counts as one failure.
                            if (reader.GetString(2) != "NOT SET")
                            {
                                gamename = reader.GetString(1);
                                savepath = reader.GetString(2);
                                Dispatcher.Invoke(
                                    (ThreadStart)delegate
                                    {
                                        listbox_log.Items.Add("Backup of " + gamename + " was started from " + savepath);
                                        listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                                        listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                                    }
                                );
                                // For example, with backuppath C:\Backup and a game named Foo,
                                // files land in C:\Backup\Foo\ and overwrite same-named files from
                                // an earlier run.
                                DirectoryCopy(savepath, Properties.Settings.Default.backuppath + "\\" + gamename+"\\", true);
                                Dispatcher.Invoke(
                                    (ThreadStart)delegate
                                    {
                                        listbox_log.Items.Add("Backup of " + gamename + " was completed successfully");
                                        listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                                        listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                                        listbox_log.Items.Add("");
                                        listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                                        listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                                    }
                                );
                                Dispatcher.Invoke(
                                    (ThreadStart)delegate
                                    {
                                        // The bar steps once for each game copied without error,
                                        // toward the Maximum counted on load.
                                        pb_backup.Value++;
                                    }
                                );
                            }
                        }
                        catch (Exception ex)
                        {
                            failed++;
                            // The indexer is used here instead of GetString, so a null name gives
                            // an empty string rather than a second exception inside the catch.
                            gamename = reader[1].ToString();
                            Dispatcher.Invoke(
                                (ThreadStart)delegate
                                {
                                    listbox_log.Items.Add("Backup of " + gamename + " failed: " + ex.Message);
                                    listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                                    listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                                }
                            );
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    // A failure outside a game's copy ends the run, and the finally block below
                    // reports it.
                    failed++;
                    return;
                }
                finally
                {
                    // This runs after normal completion and also after the return in the catch
                    // above, so the status line and the re-enabled controls appear either way.
                    reader.Close();
                    conn.Close();
                    Dispatcher.Invoke(
                        (ThreadStart)delegate
                        {
                            listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                            listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                            // For example, two failed games give "Backup was completed with 2
                            // errors".
                            string status = failed == 0 ? "Backup was completed successfully" : "Backup was completed with " + failed + " errors";
                            listbox_log.Items.Add(status);
                            listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                            listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                            NotificationManager.TryPushAsync("Status", status);
                            button_backup.IsEnabled = true;
                            menuitem_selected.IsEnabled = true;
                        }
                    );
                }
            });
            // This continuation runs on the UI thread's synchronization context, captured here on
            // the UI thread, so it can set controls directly; it runs after the task ends whether
            // it succeeded or not, and fills the bar only when nothing failed.
            t.ContinueWith((t2) =>
            {
                if (failed == 0)
                    pb_backup.Value = pb_backup.Maximum;
                pb_backup_running.Visibility = Visibility.Hidden;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Copies every file of sourceDirName into destDirName, creating that folder if needed and
        /// overwriting existing files. When copySubDirs is true, it then recurses into each
        /// subdirectory under a folder of the same name. It throws if the source does not exist and
        /// stops at the first file or folder that fails, leaving what was already copied in place.
        /// </summary>
        static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            // Subdirectories are listed before any copying, so the recursion walks the source tree
            // as it stood at this point.
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                // Path.Combine with one argument returns it unchanged, so this compares the bare
                // file name. The comparison is case-sensitive, so only a file named exactly
                // Thumbs.db is left out.
                if (Path.Combine(file.Name) != "Thumbs.db")
                {
                    string temppath = Path.Combine(destDirName, file.Name);
                    file.CopyTo(temppath, true);
                }
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// When the page loads, this lists each game that has a save path and counts those games
        /// into pb_backup.Maximum, the total the backup handlers step toward.
        /// </summary>
        private void page_backup_Loaded(object sender, RoutedEventArgs e)
        {
            // The count restarts from zero before the worker adds rows.
            pb_backup.Maximum = 0;
            var conn = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + System.AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\gamesdb.mdb");
            Task t = Task.Factory.StartNew(() =>
            {
                string query = "SELECT * FROM gamecentral ORDER BY gamename";
                OleDbCommand command = new OleDbCommand(query, conn);
                conn.Open();
                OleDbDataReader reader = command.ExecuteReader();
                

                try
                {
                    while (reader.Read())
                    {
                            if (reader.GetString(2) != "NOT SET")
                            {
                                Dispatcher.Invoke(
                                    (ThreadStart)delegate
                                        {
                                            // The reader is used inside the delegate; this works
                                            // because Invoke holds the worker until the delegate
                                            // returns, so the reader is still on this row.
                                            listbox_gamelist.Items.Add(reader.GetString(1));
                                            pb_backup.Maximum += 1;
                                        }
                                );
                            }
                    }
                }
                catch (Exception ex)
                {
                    // On an error, the message only goes to the console, and the games already
                    // added stay in the list.
                    Console.WriteLine(ex.Message);
                    return;
                }
                finally
                {
                    reader.Close();
                    conn.Close();
                }
            });
        }

        /// <summary>
        /// Backs up only the game selected in listbox_gamelist, looking up its row by name, and
        /// reports a single pass or fail instead of a count.
        /// </summary>
        private void menuitem_selected_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the handler returns before any control is disabled.
            if (listbox_gamelist.SelectedItem == null)
                return;
            listbox_log.Items.Clear();
            button_backup.IsEnabled = false;
            // Both backups share the savepath field, so neither starts while the other runs.
            menuitem_selected.IsEnabled = false;
            pb_backup.Value = 0;
            pb_backup_running.Visibility = Visibility.Visible;
            // This local shadows the field of the same name; the worker reassigns it from the row,
            // while savepath remains the shared field.
            string gamename = listbox_gamelist.SelectedItem.ToString();
            bool failed = false;

            var conn = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + System.AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\gamesdb.mdb");
            Task t = Task.Factory.StartNew(() =>
            {
                // OLE DB matches ? placeholders by position, so the parameter name given below
                // does not need to match anything in the text.
                string query = "SELECT * FROM gamecentral WHERE gamename = ?";
                OleDbCommand command = new OleDbCommand(query, conn);
                command.Parameters.AddWithValue("@gamename", gamename);
                conn.Open();
                OleDbDataReader reader = command.ExecuteReader();

                Dispatcher.Invoke(new System.Action(() =>
                {
                    listbox_log.Items.Add("Backup to " + Properties.Settings.Default.backuppath + " has started");
                    listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                    listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                    listbox_log.Items.Add("");
                    listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                    listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                }));
                
                try
                {
                    while (reader.Read())
                    {
                            // If the name matches no row, or the row's path is "NOT SET", nothing
                            // is copied and the final line still reports success.
                            if (reader.GetString(2) != "NOT SET")
                            {
                                gamename = reader.GetString(1);
                                savepath = reader.GetString(2);
                                Dispatcher.Invoke(
                                    (ThreadStart)delegate
                                    {
                                        listbox_log.Items.Add("Backup of " + gamename + " was started from " + savepath);
                                        listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                                        listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                                    }
                                );
                                DirectoryCopy(savepath, Properties.Settings.Default.backuppath + "\\" + gamename + "\\", true);
                                Dispatcher.Invoke(
                                    (ThreadStart)delegate
                                    {
                                        listbox_log.Items.Add("Backup of " + gamename + " was completed successfully");
                                        listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                                        listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                                        listbox_log.Items.Add("");
                                        listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                                        listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                                    }
                                );
                                Dispatcher.Invoke(
                                (ThreadStart)delegate
                                {
                                    pb_backup.Value++;
                                }
                            );
                            }
                    }
                }
                catch (Exception ex)
                {
                    // There is no per-row catch here, so the first error ends the loop; the
                    // finally block below then scrolls to this line and adds "Backup failed".
                    Console.WriteLine(ex.Message);
                    failed = true;
                    Dispatcher.Invoke(
                        (ThreadStart)delegate
                        {
                            listbox_log.Items.Add("Backup of " + gamename + " failed: " + ex.Message);
                        }
                    );
                    return;
                }
                finally
                {
                    reader.Close();
                    conn.Close();
                    Dispatcher.Invoke(
                        (ThreadStart)delegate
                        {
                            listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                            listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                            listbox_log.Items.Add(failed ? "Backup failed" : "Backup was completed successfully");
                            listbox_log.SelectedIndex = listbox_log.Items.Count - 1;
                            listbox_log.ScrollIntoView(listbox_log.Items[listbox_log.SelectedIndex]);
                            button_backup.IsEnabled = true;
                            menuitem_selected.IsEnabled = true;
                        }
                    );
                }
            });
            // As in the full backup, this runs on the UI thread after the task ends and fills the
            // bar only when failed stayed false.
            t.ContinueWith((t2) =>
            {
                if (!failed)
                    pb_backup.Value = pb_backup.Maximum;
                pb_backup_running.Visibility = Visibility.Hidden;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

    }
}
