/*
 * Reads and writes a game library kept in an .mdb database under the application's DataContent
 * folder, and fills the controls of several WPF pages from it. Every method opens the one shared
 * connection itself and closes it before returning normally, because opening an already open
 * connection throws. Lookup methods leave their results in private string fields, and later code
 * reads them: datarefresh calls gamesresult, gamestime and completionstatus and reads each call's
 * fields right after it. total_gamecompleted divides by the count that total_game leaves behind,
 * so total_game must run first on the same instance. Game names passed by callers are bound as
 * positional OLE DB "?" parameters.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Diagnostics;
using System.IO;
using MetroGS.Pages;
using FirstFloor.ModernUI.Windows.Controls;

namespace MetroGS.AppClass
{
    /// <summary>
    /// Each method takes the page it fills as a parameter and writes to that page's named controls
    /// directly, so calls must come from that page's UI thread, as WPF requires.
    /// </summary>
    class SQL
    {
        /// <summary>
        /// Built once per instance from the application base directory. Nothing here keeps it open
        /// between calls; each method opens it, runs one query and closes it again, so two methods
        /// never share an open session.
        /// </summary>
        OleDbConnection conn = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + AppDomain.CurrentDomain.BaseDirectory + "\\DataContent\\gamesdb.mdb");

        /// <summary>
        /// These fields hold the columns of the last row gamesresult read, named by column
        /// position. When a query finds no row they are not reset, so they still hold the
        /// previously read game's values.
        /// </summary>
        string sqlresult1 = "";
        string sqlresult2 = "";
        string sqlresult3 = "";
        string sqlresult4 = "";
        string sqlresult5 = "";
        string sqlresult6 = "";
        string sqlresult7 = "";
        string sqlresult8 = "";
        string sqlresult9 = "";
        string sqlresult10 = "";
        string sqlresult11 = "";
        string sqlresult12 = "";
        string sqlresult13 = "";
        string sqlresult16 = "";
        string sqlresult17 = "";
        string sqlresult18 = "";

        /// <summary>
        /// These fields hold formatted results of the timetrack and count queries: t1 and t2 the
        /// total play time of one game, t3 the completion text, and t4 and t5 the library count and
        /// the completed count, which total_gamecompleted reads together.
        /// </summary>
        string sqlresultt1 = "";
        string sqlresultt2 = "";
        string sqlresultt3 = "";
        string sqlresultt4 = "";
        string sqlresultt5 = "";


        /// <summary>
        /// Replaces the list with column 1 of each row the caller's SQL returns, then selects the
        /// first entry. The SQL text is run as given, with no parameters added.
        /// </summary>
        public void gamesfill(UCGames Window, string sql)
        {
            Window.lv_gamelist.Items.Clear();
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            // Opening before ExecuteReader is required. A failed query is handled like a failed
            // row, and the finally block closes the connection either way.
            conn.Open();
            OleDbDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // GetString needs a non-null text value in column 1; any row that fails to
                    // read ends the loop through the catch, and the rows added so far stay in the
                    // list.
                    Window.lv_gamelist.Items.Add(dr.GetString(1));
                    
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // The return skips the selection below, so a failed fill leaves nothing selected;
                // the finally block still closes the reader and the connection first.
                return;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                conn.Close();
            }
            Window.lv_gamelist.SelectedIndex = 0;
            
        }
        /// <summary>
        /// Fills the detail panel for the selected game from its gamecentral row, its timetrack
        /// total and, for completed games, its completion row. Nothing is changed when no item is
        /// selected.
        /// </summary>
        public void datarefresh(UCGames Window)
        {
            if (Window.lv_gamelist.SelectedIndex != -1)
            {
                string gn = Window.lv_gamelist.SelectedItem.ToString();
                string sqlcm = "SELECT * FROM gamecentral WHERE gamename = ?";
                Window.tb_title.Text = gn;

                // Loads the sqlresult fields that every assignment below reads, so this call must
                // come before them; the name is bound as the ? parameter.
                gamesresult(sqlcm, gn);

                Window.tb_type.Text = sqlresult6;

                // The status test compares the last-played text with today and each of the seven
                // previous days, all formatted with the current culture's long date pattern "D". A
                // game played exactly seven days ago still shows "In Progress", one played eight
                // days ago shows "Unfinished", and text in any other format never matches.
                DateTime now = DateTime.Now;
                DateTime last1 = now.AddDays(-1);
                string last1d = last1.ToString("D");
                DateTime last2 = now.AddDays(-2);
                string last2d = last2.ToString("D");
                DateTime last3 = now.AddDays(-3);
                string last3d = last3.ToString("D");
                DateTime last4 = now.AddDays(-4);
                string last4d = last4.ToString("D");
                DateTime last5 = now.AddDays(-5);
                string last5d = last5.ToString("D");
                DateTime last6 = now.AddDays(-6);
                string last6d = last6.ToString("D");
                DateTime last7 = now.AddDays(-7);
                string last7d = last7.ToString("D");

                if (sqlresult12 == DateTime.Now.ToString("D") || sqlresult12 == last1d || sqlresult12 == last2d || sqlresult12 == last3d || sqlresult12 == last4d || sqlresult12 == last5d || sqlresult12 == last6d || sqlresult12 == last7d)
                {
                    Window.tb_status.Text = "In Progress";
                }
                else
                {
                    Window.tb_status.Text = "Unfinished";
                }

                // This test runs after the date test so the "Never Played" marker overrides it;
                // the completion test further down overrides both.
                if (sqlresult12 == "Never Played")
                {
                    Window.tb_status.Text = "Unstarted";
                }

                Window.tb_description.Text = sqlresult10;
                Window.tb_lastplayed.Text = sqlresult12;
                
                // Only the exact marker "NOT SET" in column 2 shows "No"; any other text,
                // including an empty cell, shows "Yes".
                if (sqlresult2 == "NOT SET")
                {
                    Window.tb_backup.Text = "No";
                }
                else
                {
                    Window.tb_backup.Text = "Yes";
                }

                Window.tb_compatibility.Text = sqlresult3;

                // Fills sqlresultt1 and sqlresultt2, which are joined on the next line, for
                // example "135 Minutes / 2 Hours".
                gamestime(gn);
                Window.tb_playtime.Text = sqlresultt1 + " / " + sqlresultt2;


                // Completion counts only when column 13 is exactly "Yes". Column 16 then holds
                // either the marker "Prior to WGM", which is shown as it is, or a count such as
                // "3", which is shown as "3 Times" with the completion date beneath it.
                if (sqlresult13 == "Yes")
                {
                    Window.tb_status.Text = "Completed";

                    if (sqlresult16 != "Prior to WGM")
                    {
                        // Reads the first completion row from timetrack. A game marked completed
                        // without such a row shows no date.
                        completionstatus(gn);


                        Window.tb_completed.Text = sqlresult16 + " Times";
                        Window.tb_completed2.Visibility = Visibility.Visible;
                        Window.tb_completed2.Text = sqlresultt3;
                    }
                    else
                    {
                        Window.tb_completed.Text = sqlresult16;
                        Window.tb_completed2.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    Window.tb_completed2.Visibility = Visibility.Collapsed;
                    Window.tb_completed.Text = "Never Completed";
                }

                // Later tests override earlier ones: "NOT SET" gives "Unknow" and any other path
                // gives "HDD". A path containing lower-case "steam" then gives Steam, and one
                // containing "Dolphin" gives Wii. Contains is case-sensitive, so "Steam" with a
                // capital S stays HDD, and a path holding both words ends as Wii.
                if (sqlresult11 == "NOT SET")
                {
                    Window.tb_playtype.Text = "Unknow";
                }
                else
                {
                    Window.tb_playtype.Text = "HDD";
                }
                if (sqlresult11.Contains("steam"))
                {
                    Window.tb_playtype.Text = "Steam";
                }
                if (sqlresult11.Contains("Dolphin"))
                {
                    Window.tb_playtype.Text = "Wii";
                }
                
                // The cover is looked up as the game title plus ".jpg". A title that isn't a valid
                // file name makes File.Exists return false, so the placeholder is used. A found
                // cover is stretched to fill the box, while the placeholder keeps its aspect
                // ratio.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + gn + ".jpg"))
                {
                    Window.img_cover.Stretch = System.Windows.Media.Stretch.Fill;
                    Window.img_cover.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + gn + ".jpg"));
                }
                else
                {
                    Window.img_cover.Stretch = System.Windows.Media.Stretch.Uniform;
                    Window.img_cover.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\NoCover.png"));
                }
            }
        }

        /// <summary>
        /// Sums one game's session minutes into sqlresultt1 and sqlresultt2. SUM always returns one
        /// row, and that row holds NULL when the game has no sessions. NULL turns into an empty
        /// string, TryParse fails and leaves minutes at 0, so the texts read "0 Minutes" and "0
        /// Hours".
        /// </summary>
        public void gamestime(string gamename)
        {
            DataTable dt = new DataTable();
            conn.Open();

            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                //timetrack is the sql ( which is timer / game playing time)
                icCmd.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack WHERE gamelink = ?";
                // A null name is bound as an empty string, so the parameter always has a value.
                icCmd.Parameters.AddWithValue("?", gamename ?? "");
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }

            int minutes;
            int.TryParse(dt.Rows[0]["TOTAL"].ToString(), out minutes);
            
            sqlresultt1 = minutes + " Minutes";
            // Integer division truncates the hours, so 119 minutes gives "1 Hours" and 59 gives "0
            // Hours".
            sqlresultt2 = (minutes/60)+ " Hours";
        }

        /// <summary>
        /// Builds the completion text in sqlresultt3 from the first timetrack row for the game
        /// whose completedstatus is not null. It runs only from datarefresh, for games whose count
        /// in column 16 is a number.
        /// </summary>
        private void completionstatus(string gamename)
        {
            DataTable dt = new DataTable();
            conn.Open();

            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                //timetrack is the sql ( which is timer / game playing time)
                icCmd.CommandText = "SELECT gamelink, completedstatus, completedtype, playday, playmonth, playyear FROM timetrack WHERE completedstatus Is Not Null AND gamelink = ?";
                icCmd.Parameters.AddWithValue("?", gamename ?? "");
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }

            // A game marked completed outside MetroGS has no completion row; it shows no date,
            // and no text left from the game shown before.
            if (dt.Rows.Count == 0)
            {
                sqlresultt3 = "";
                return;
            }

            //years and month and day
            string ptype = dt.Rows[0]["completedtype"].ToString();

            string py = dt.Rows[0]["playyear"].ToString();
            string pm = dt.Rows[0]["playmonth"].ToString();
            string pd = dt.Rows[0]["playday"].ToString();

            // Only the exact values "1" to "12" become English month names. Any other value, such
            // as "01" or an empty cell, goes into the text unchanged.
            switch (pm)
            {
                case "1":
                    pm = "January";
                    break;
                case "2":
                    pm = "February";
                    break;
                case "3":
                    pm = "March";
                    break;
                case "4":
                    pm = "April";
                    break;
                case "5":
                    pm = "May";
                    break;
                case "6":
                    pm = "June";
                    break;
                case "7":
                    pm = "July";
                    break;
                case "8":
                    pm = "August";
                    break;
                case "9":
                    pm = "September";
                    break;
                case "10":
                    pm = "October";
                    break;
                case "11":
                    pm = "November";
                    break;
                case "12":
                    pm = "December";
                    break;
            }

            // The parts are joined as month name, day, a comma, the year, then " on " and the
            // completion type taken from completedtype.
            sqlresultt3 = pm + " " + pd + ", " + py + " on " + ptype;
        }

        /// <summary>
        /// Use this overload for SQL with no ? placeholder; passing null means no parameter is
        /// added.
        /// </summary>
        public void gamesresult(string sql)
        {
            gamesresult(sql, null);
        }

        /// <summary>
        /// Reads columns by position, so the gamecentral column order must stay as listed. Columns
        /// 14 and 15 are skipped. A NULL cell reads as an empty string.
        /// </summary>
        private void gamesresult(string sql, string gamename)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            // A parameter is added only for a non-null name, which lets the one-argument overload
            // run literal SQL through the same code.
            if (gamename != null)
                cmd.Parameters.AddWithValue("?", gamename);
            conn.Open();
            OleDbDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();
                // Each row overwrites every field, so when several rows match, the last row read
                // is what remains.
                while (dr.Read())
                {
                    sqlresult1 = dr[1].ToString();//gamename
                    sqlresult2 = dr[2].ToString();//gamepatharchive
                    sqlresult3 = dr[3].ToString();//gamecompatibility
                    sqlresult4 = dr[4].ToString();//gamemessage
                    sqlresult5 = dr[5].ToString();//gameinfolink
                    sqlresult6 = dr[6].ToString();//gametype
                    sqlresult7 = dr[7].ToString();//gameserial
                    sqlresult8 = dr[8].ToString();//Publisher
                    sqlresult9 =  dr[9].ToString();//Developer
                    sqlresult10 = dr[10].ToString();//Description
                    sqlresult11 = dr[11].ToString();//gamepath
                    // Column 12 is the last-played text that datarefresh compares with formatted
                    // dates and with "Never Played".
                    sqlresult12 = dr[12].ToString();

                    // Column 13 is the flag that datarefresh compares with "Yes".
                    sqlresult13 = dr[13].ToString();
                    sqlresult16 = dr[16].ToString();//completetimes
                    sqlresult17 = dr[17].ToString();//backuptype
                    sqlresult18 = dr[18].ToString();//ranking
                }
            }
            catch (Exception e)
            {
                // A failing query, or a row with fewer than 19 columns, is only written to the
                // console. The fields keep whatever was assigned before the failure, including any
                // set from the failing row.
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                conn.Close();
            }
        }

        //Search
        public void gamessearch(UCSearch Window, string sql)
        {
            // Use this overload for SQL with no ? placeholder.
            gamessearch(Window, sql, null);
        }

        /// <summary>
        /// Lists column 1 of each row found. A null name means the SQL has no ? placeholder, as in
        /// gamesresult.
        /// </summary>
        public void gamessearch(UCSearch Window, string sql, string gamename)
        {
            Window.lb_searchresult.Items.Clear();
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            if (gamename != null)
                cmd.Parameters.AddWithValue("?", gamename);
            conn.Open();
            OleDbDataReader dr = null;

            // Counting here, rather than reading the list, lets the finally block report the rows
            // added before any failure.
            int itemcount = 0;

            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    Window.lb_searchresult.Items.Add(dr.GetString(1));
                    itemcount++;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                conn.Close();
                // This is set in finally so the count shows even after an error, for example "0
                // result found" when the query fails before its first row.
                Window.tb_result.Text = itemcount.ToString() + " result found";
            }
        }
        /// <summary>
        /// Looks up a game with the caller's SQL, then starts the file named in column 11, using
        /// that file's folder as the working directory. If the lookup finds no row, sqlresult11
        /// still holds the path from the previous lookup.
        /// </summary>
        public void gamestart(string sqlcm)
        {
            gamesresult(sqlcm);//to know the gamepath
            try
            {
                var proc = new System.Diagnostics.Process();
                proc.StartInfo = new System.Diagnostics.ProcessStartInfo(sqlresult11) { WorkingDirectory = Path.GetDirectoryName(sqlresult11) };
                proc.Start();
            }
            catch (Exception a)
            {
                Console.WriteLine(a.Message);
                // Any failure to build or start the process, such as a missing file, is shown to
                // the user in a dialog as well as written to the console.
                ModernDialog.ShowMessage("The game could not be started: " + a.Message, "Launch", MessageBoxButton.OK);
            }
        }

        //this funtion work as update the sql
        public void gamesupdate(string sql)
        {
            // Use this overload for literal SQL with no ? placeholder.
            gamesupdate(sql, null);
        }

        /// <summary>
        /// Runs a non-query SQL statement. If it throws, the exception goes to the caller and the
        /// connection is still closed.
        /// </summary>
        private void gamesupdate(string sql, string gamename)
        {
            // Open is called outside the try, so if Open throws, no close is attempted and the
            // exception goes to the caller.
            conn.Open();
            try
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandText = sql;
                if (gamename != null)
                    icCmd.Parameters.AddWithValue("?", gamename);
                icCmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Adds one completion to a game's count in column 16. "Prior to WGM" or "0" becomes 1, and
        /// a number of 1 or more goes up by one, so "2" becomes "3". Anything else, such as empty
        /// text, leaves the row unchanged.
        /// </summary>
        public void gamescomplecal(string gamename)
        {
            string sqlcm = "SELECT * FROM gamecentral WHERE gamename = ?";
            gamesresult(sqlcm, gamename ?? "");
            if (sqlresult16 == "Prior to WGM" || sqlresult16 == "0")
            {
                sqlcm = "UPDATE gamecentral SET completed='Yes', completedresult='1' WHERE gamename = ?";
                gamesupdate(sqlcm, gamename ?? "");
            }
            // The test below still reads the value from before the first update, so a "0" just set
            // to 1 is not raised again to 2.
            int count;
            if (int.TryParse(sqlresult16, out count) && count >= 1)
            {
                count++;

                // The new count goes into the SQL text as the digits of an int, while the name
                // stays a bound parameter.
                sqlcm = "UPDATE gamecentral SET completed='Yes', completedresult='" + count + "' WHERE gamename = ?";
                gamesupdate(sqlcm, gamename ?? "");
            }
        }

        //Game record
        public void total_gamestime(UCGeneralStats Window)
        {
            DataTable dt = new DataTable();
            conn.Open();
            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                //timetrack is the sql ( which is timer / game playing time)
                icCmd.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack";
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }

            // An empty timetrack gives a NULL sum, which parses to 0, so the text reads "0 Minutes
            // / 0 Hours".
            int minutes;
            int.TryParse(dt.Rows[0]["TOTAL"].ToString(), out minutes);
            Window.tb_tgt.Text = minutes + " Minutes / " + (minutes/60) + " Hours";
        }

        public void avg_gamestime(UCGeneralStats Window)
        {
            DataTable dt = new DataTable();
            conn.Open();

            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                //timetrack is the sql ( which is timer / game playing time)
                icCmd.CommandText = "SELECT AVG([sessiontime]) AS AVERAGE FROM timetrack";
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }
            // AVG also returns NULL on an empty table, and that NULL parses to 0.
            string averagetext = dt.Rows[0]["AVERAGE"].ToString();
            double average;
            double.TryParse(averagetext, out average);
            // Rounds to one decimal, sending exact halves to the even digit: 12.25 becomes 12.2
            // and 12.75 becomes 12.8.
            double doubleValue = Math.Round(average, 1, MidpointRounding.ToEven);

            Window.tb_agt.Text = doubleValue + " Minutes";
        }

        public void total_gamestimeday(UCGeneralStats Window)
        {
            DataTable dt = new DataTable();
            conn.Open();
            // The day of the month is matched together with the month and the year, so only
            // today's sessions are counted.
            int CurrentDay = DateTime.Today.Day;
            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                //timetrack is the sql ( which is timer / game playing time)
                icCmd.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack WHERE playday=" + CurrentDay + " AND playmonth = ? AND playyear = ?";
                // OLE DB binds parameters by position, not by name, so the month and the year must
                // be added in the order their ? markers appear.
                icCmd.Parameters.AddWithValue("?", DateTime.Today.Month);
                icCmd.Parameters.AddWithValue("?", DateTime.Today.Year);
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }

            int minutes;
            int.TryParse(dt.Rows[0]["TOTAL"].ToString(), out minutes);
            Window.tb_td.Text = minutes + " Minutes / " + (minutes / 60) + " Hours";
        }

        public void total_gamestimeweek(UCGeneralStats Window)
        {
            DataTable dt = new DataTable();
            conn.Open();
            System.Globalization.CultureInfo myCI = System.Globalization.CultureInfo.CurrentCulture;
            // The week is counted from Monday, and week 1 is the first week with at least four
            // days in the new year. It matches sessions only if playweek was stored under the same
            // rule.
            int CurrentWeek = myCI.Calendar.GetWeekOfYear(DateTime.Now, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                //timetrack is the sql ( which is timer / game playing time)
                icCmd.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack WHERE playweek=" + CurrentWeek + " AND playyear = ?";
                // Only the year is a parameter; the week number goes into the SQL text as an int.
                icCmd.Parameters.AddWithValue("?", DateTime.Today.Year);
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }

            int minutes;
            int.TryParse(dt.Rows[0]["TOTAL"].ToString(), out minutes);
            Window.tb_tw.Text = minutes + " Minutes / " + (minutes / 60) + " Hours";
        }

        public void total_gamestimemonth(UCGeneralStats Window)
        {
            DataTable dt = new DataTable();
            conn.Open();
            // The month is matched together with the year, so earlier years are left out.
            int CurrentMonth = DateTime.Today.Month;

            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                //timetrack is the sql ( which is timer / game playing time)
                icCmd.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack WHERE playmonth=" + CurrentMonth + " AND playyear = ?";
                icCmd.Parameters.AddWithValue("?", DateTime.Today.Year);
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }

            // A month with no sessions gives a NULL sum and so 0, as in the day and week totals.
            int minutes;
            int.TryParse(dt.Rows[0]["TOTAL"].ToString(), out minutes);
            Window.tb_tm.Text = minutes + " Minutes / " + (minutes / 60) + " Hours";
        }

        public void total_game(UCGeneralStats Window)
        {
            DataTable dt = new DataTable();
            conn.Open();

            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                icCmd.CommandText = "SELECT Count(gamecentral.gamename) AS CountOfgamename FROM gamecentral";
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }

            // The count is kept in sqlresultt4 as well as shown, because total_gamecompleted reads
            // it from there for the percentage.
            sqlresultt4 = dt.Rows[0]["CountOfgamename"].ToString();
            Window.tb_gil.Text = sqlresultt4 + " Games";
        }
        public void total_gamecompleted(UCGeneralStats Window)
        {
            DataTable dt = new DataTable();
            conn.Open();

            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                // Games marked Broken count as finished along with completed ones.
                icCmd.CommandText = "SELECT Count(gamecentral.gamename) AS CountOfgamename FROM gamecentral WHERE completed='Yes' OR gamecompatibility='Broken'";
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }

            sqlresultt5 = dt.Rows[0]["CountOfgamename"].ToString();
            int completed = Convert.ToInt32(sqlresultt5);
            // sqlresultt4 starts as an empty string, and Convert.ToInt32 throws FormatException on
            // empty text, so total_game has to run first.
            int total = Convert.ToInt32(sqlresultt4);

            // The division uses ints before the result becomes a decimal, so the percent is
            // truncated: 7 of 9 games gives 700 / 9 = 77, shown as "77%". An empty library gives 0
            // instead of dividing by zero.
            decimal percent = total == 0 ? 0 : (completed * 100 / total);
            Window.tb_cg.Text = sqlresultt5 + " Games / " + percent + "% of the Library";
        }

        //--------------Top 6 games--------------
        public void topgame(UCTopAllTime Window)
        {
            // The first five of up to six ranked rows are shown. An empty timetrack leaves no
            // rows, so the catch swallows the IndexOutOfRange and topminutes stays "0".
            DataTable dt = new DataTable();
            conn.Open();
            if (conn.State == ConnectionState.Open)
            {
                OleDbCommand icCmd = conn.CreateCommand();
                icCmd.CommandType = CommandType.Text;
                //timetrack is the sql ( which is timer / game playing time)
                icCmd.CommandText = "SELECT TOP 6 timetrack.gamelink AS GameName, Sum(timetrack.sessiontime) AS SumOfsessiontime FROM timetrack GROUP BY timetrack.gamelink ORDER BY Sum(timetrack.sessiontime) DESC;";
                OleDbDataReader dr = icCmd.ExecuteReader();
                if (dr.HasRows)
                    dt.Load(dr);
                dr.Close();
                conn.Close();
            }
            string topminutes = "0";
            try
            {
                Window.tb_gl1.Text = dt.Rows[0]["GameName"].ToString();
                Window.tb_tt1.Text = dt.Rows[0]["SumOfsessiontime"].ToString() + " Minutes";
                topminutes = dt.Rows[0]["SumOfsessiontime"].ToString();
            }
            catch (Exception)
            {
                
            }
            

            

            int result = Convert.ToInt32(topminutes);

            // Covers come from the "Gamecover" folder, as in the detail view. With no file, the
            // image stays empty.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.tb_gl1.Text + ".jpg"))
            {
                Window.img_c1.Stretch = System.Windows.Media.Stretch.Fill;
                Window.img_c1.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.tb_gl1.Text + ".jpg"));
            }

            // Rows 2 to 5 take the next four games the same way; with fewer games a row stays empty.
            TextBlock[] names = { Window.tb_gl2, Window.tb_gl3, Window.tb_gl4, Window.tb_gl5 };
            TextBlock[] times = { Window.tb_tt2, Window.tb_tt3, Window.tb_tt4, Window.tb_tt5 };
            Image[] covers = { Window.img_c2, Window.img_c3, Window.img_c4, Window.img_c5 };
            for (int i = 0; i < names.Length && i + 1 < dt.Rows.Count; i++)
            {
                // Row i + 1 fills control index i, so the fourth-ranked game, in row 3, goes to
                // tb_gl4 at index 2.
                names[i].Text = dt.Rows[i + 1]["GameName"].ToString();
                times[i].Text = dt.Rows[i + 1]["SumOfsessiontime"].ToString() + " Minutes";
                // The cover path is built from the name just written to the control. A missing
                // file leaves that image unchanged.
                string cover = AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + names[i].Text + ".jpg";
                if (File.Exists(cover))
                {
                    covers[i].Stretch = System.Windows.Media.Stretch.Fill;
                    covers[i].Source = new BitmapImage(new Uri(cover));
                }
            }
        }
    }
}
