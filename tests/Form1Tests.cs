/*
 * Runs the real Form1 against the local ShopServer stub, inside a fresh temporary working folder
 * that holds a copy of the shipped ini. The constructor copies the ini, switches the current
 * directory and starts the server; Dispose stops the server, disposes open forms and deletes the
 * folder. Helpers find controls by name, close the app's message boxes from a timer, and pump the
 * message loop until a background fetch hands the button back. Expected CSV rows are computed from
 * the stub's catalogue and PageSize. Test parallelization is off because every test shares the
 * process's current directory and port 18080.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using ShopStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SURUGANOKAZE.Tests {
    // 本物の Form1 を、出荷する設定ファイルを置いた作業フォルダで動かす
    public class Form1Tests : IDisposable {
        /// <summary>
        /// Every ini read and write in these tests uses this encoding, so a rewritten file keeps
        /// the encoding it was read with.
        /// </summary>
        static readonly Encoding ShiftJIS = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own empty folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(),Path.GetRandomFileName());
        /// <summary>
        /// This prefix matches the host and port in the copied ini, as the URL replacements further
        /// down show.
        /// </summary>
        readonly ShopServer server = new ShopServer("http://127.0.0.1:18080/");

        public Form1Tests() {
            Directory.CreateDirectory(dir);
            // The ini must be deployed next to the test assembly. File.Copy would throw if the
            // target already existed, which cannot happen in a new folder.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Form1Tests).Assembly.Location),"suruganokaze_system.ini"),Path.Combine(dir,"suruganokaze_system.ini"));
            // Relative names used by the tests and by Form1 (the system ini, the user ini, the
            // CSVs) resolve against this folder.
            Directory.SetCurrentDirectory(dir);
            // Stop closes the listener, so the next test's constructor can bind the same prefix
            // again.
            server.Start();
        }

        public void Dispose() {
            server.Stop();
            // The collection is copied first, because disposing a form removes it from OpenForms
            // while the loop is still iterating.
            foreach (Form form in new ArrayList(Application.OpenForms)) {
                form.Dispose();
            }
            // Windows refuses to delete a directory that is the process's current directory, so
            // the current directory is moved out first.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(dir,true);
        }

        /// <summary>
        /// Show followed by DoEvents lets the form's startup handlers run, which is where the tests
        /// expect the ini to be read and any error box to appear.
        /// </summary>
        static Form1 Open() {
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        static T Find<T>(Form form,string name) where T : Control {
            // Searches nested containers too; indexing [0] throws if no control has that name.
            return (T)form.Controls.Find(name,true)[0];
        }

        static ToolStripItem Menu(Form form,string text) {
            // Only the first level of drop-down items under each top menu is searched; First
            // throws if no item has that text.
            return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(item => item.DropDownItems.Cast<ToolStripItem>()).First(item => item.Text == text);
        }

        // action の中で出たメッセージボックスを閉じ、その本文を返す (無ければ null)
        static string CloseMessageBox(Action action) {
            string text = null;
            // A Windows Forms timer only ticks while messages are pumped, which here happens
            // inside the modal loop of a box opened by action.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender,e) => {
                foreach (Form form in new ArrayList(Application.OpenForms)) {
                    if (form.GetType().Name == "MessageBoxForm") {
                        // Matches the app's own box by type name and reads its private msgbox_text
                        // field by reflection, so renaming either one in the app breaks this
                        // helper.
                        text = (string)form.GetType().GetField("msgbox_text",System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                        form.Close();
                    }
                }
            };
            timer.Start();
            action();
            // Disposing the timer stops it, so it cannot close boxes that appear after this call.
            timer.Dispose();
            return text;
        }

        /// <summary>
        /// Mode 0 picks a category from the list; any other mode types the text into the keyword
        /// box.
        /// </summary>
        static void Add(Form1 form,int mode,string category_or_keyword,string getnum) {
            Find<ComboBox>(form,"comboBox_mode").SelectedIndex = mode;
            if (mode == 0) {
                Find<ComboBox>(form,"comboBox_category").SelectedItem = category_or_keyword;
            }
            else {
                Find<TextBox>(form,"textBox_keyword").Text = category_or_keyword;
            }
            Find<ComboBox>(form,"comboBox_getnum").SelectedItem = getnum;
            Find<Button>(form,"button_add").PerformClick();
        }

        static string[] Rows(Form1 form) {
            // Returns the displayed strings, which gain a status suffix after a fetch.
            return Find<CheckedListBox>(form,"checkedListBox_main").Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        [Fact]
        public void Start_ShowsModesCategoriesAndCountsOfTheIni() {
            Form1 form = Open();
            Assert.Equal(new[] { "カテゴリ","キーワード" },Find<ComboBox>(form,"comboBox_mode").Items.Cast<string>());
            Assert.Equal(new[] { "ゲーム","書籍","映像ソフト" },Find<ComboBox>(form,"comboBox_category").Items.Cast<string>());
            Assert.Equal(new[] { "5件","20件","100件" },Find<ComboBox>(form,"comboBox_getnum").Items.Cast<string>());
            Assert.Equal(0,Find<ComboBox>(form,"comboBox_mode").SelectedIndex);
            form.Dispose();

            // MODEKEYWORD が先に書かれていても、カテゴリは 0 番目
            string[] lines = File.ReadAllLines("suruganokaze_system.ini",ShiftJIS);
            // Moves the second line in front of the first. For example, lines A, B, C become B, A,
            // C, so the mode entries change order in the file.
            File.WriteAllLines("suruganokaze_system.ini",lines.Skip(1).Take(1).Concat(lines.Take(1)).Concat(lines.Skip(2)),ShiftJIS);
            Assert.Equal(new[] { "カテゴリ","キーワード" },Find<ComboBox>(Open(),"comboBox_mode").Items.Cast<string>());
        }

        [Fact]
        public void Start_MissingOrMalformedIni_ShowsErrorAndCloses() {
            File.WriteAllText("suruganokaze_system.ini","CATEGORYSTART=\nゲーム\nCATEGORYEND=\n",ShiftJIS);
            Form1 form = null;
            // Open runs inside CloseMessageBox because the error box is modal during startup and
            // would otherwise block the test.
            Assert.Equal("suruganokaze_system.iniが壊れています。",CloseMessageBox(() => form = Open()));
            Assert.True(form.IsDisposed);

            // A missing file gives a different message from a malformed one.
            File.Delete("suruganokaze_system.ini");
            Assert.Equal("suruganokaze_system.iniが存在しません。",CloseMessageBox(() => form = Open()));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ModeSwitch_ShowsCategoryListOrKeywordBox() {
            Form1 form = Open();
            ComboBox mode = Find<ComboBox>(form,"comboBox_mode");
            mode.SelectedIndex = 1;
            Assert.True(Find<TextBox>(form,"textBox_keyword").Visible);
            Assert.False(Find<ComboBox>(form,"comboBox_category").Visible);
            mode.SelectedIndex = 0;
            Assert.False(Find<TextBox>(form,"textBox_keyword").Visible);
            Assert.True(Find<ComboBox>(form,"comboBox_category").Visible);
        }

        [Fact]
        public void Add_ListsCategoryAndKeywordEntries() {
            Form1 form = Open();
            Add(form,0,"書籍","20件");
            Add(form,1,"風","100件");
            Assert.Equal(new[] { "【カテゴリ】書籍 【取得件数】20件","【キーワード】風 【取得件数】100件" },Rows(form));
        }

        [Fact]
        public void Delete_RemovesSelectedEntry_NothingSelectedDoesNothing() {
            Form1 form = Open();
            Add(form,0,"ゲーム","5件");
            Add(form,0,"書籍","5件");
            // Nothing is selected yet (SelectedIndex is -1), so this click must leave both rows in
            // place.
            Find<Button>(form,"button_delete").PerformClick();
            Assert.Equal(2,Rows(form).Length);
            Find<CheckedListBox>(form,"checkedListBox_main").SelectedIndex = 0;
            Find<Button>(form,"button_delete").PerformClick();
            Assert.Equal(new[] { "【カテゴリ】書籍 【取得件数】5件" },Rows(form));
        }

        [Fact]
        public void SelectAll_ChecksAndUnchecksEveryEntry() {
            Form1 form = Open();
            Add(form,0,"ゲーム","5件");
            Add(form,1,"風","5件");
            CheckedListBox list = Find<CheckedListBox>(form,"checkedListBox_main");
            Button button = Find<Button>(form,"button_selectall");
            button.PerformClick();
            Assert.Equal(2,list.CheckedItems.Count);
            // The same button toggles between checking all and unchecking all, and its caption
            // shows the next action.
            Assert.Equal("全解除",button.Text);
            button.PerformClick();
            Assert.Empty(list.CheckedItems);
            Assert.Equal("全選択",button.Text);
        }

        [Fact]
        public void SaveUserData_EntriesAndChecksComeBackAtNextStart() {
            Form1 form = Open();
            Add(form,0,"映像ソフト","20件");
            Add(form,1,"風の谷","100件");
            // Only the second row is checked, so the test shows that check states are restored per
            // row.
            Find<CheckedListBox>(form,"checkedListBox_main").SetItemChecked(1,true);
            Assert.Equal("ユーザデータを保存しました。",CloseMessageBox(() => Menu(form,"ユーザデータ保存").PerformClick()));
            form.Dispose();
            // 項目数の違う行は読み飛ばされる
            File.AppendAllText("suruganokaze_user.ini","0<<@>>1\n",ShiftJIS);

            // Reopening reads the user ini again; the appended line adds no row.
            form = Open();
            Assert.Equal(new[] { "【カテゴリ】映像ソフト 【取得件数】20件","【キーワード】風の谷 【取得件数】100件" },Rows(form));
            CheckedListBox list = Find<CheckedListBox>(form,"checkedListBox_main");
            Assert.False(list.GetItemChecked(0));
            Assert.True(list.GetItemChecked(1));
        }

        [Fact]
        public void Exit_ClosesTheWindow() {
            Form1 form = Open();
            Menu(form,"終了").PerformClick();
            Assert.True(form.IsDisposed);
        }

        // done になるまでメッセージを回す (30秒まで)
        static void Pump(Func<bool> done) {
            // The 30-second cap makes a stuck fetch fail at the following assertion instead of
            // hanging the run.
            DateTime limit = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < limit) {
                Application.DoEvents();
            }
        }

        // データ取得を押し、ボタンが「データ取得」に戻るまで待つ
        static void GetData(Form1 form) {
            Button button = Find<Button>(form,"button_getdata");
            button.PerformClick();
            // While a fetch runs, the caption is キャンセル (see the cancel test). It returns to データ取得
            // only when the fetch ends.
            Pump(() => button.Text == "データ取得");
            Assert.Equal("データ取得",button.Text);
        }

        // ゲームを取得件数 getnum で追加し、全選択してデータ取得する
        static Form1 GetGameData(string getnum) {
            Form1 form = Open();
            Add(form,0,"ゲーム",getnum);
            Find<Button>(form,"button_selectall").PerformClick();
            GetData(form);
            return form;
        }

        static string[] Csv(string entry) {
            // CSV names start with the row's display text. Single asserts that exactly one file
            // exists for the entry.
            string[] files = Directory.GetFiles(".",entry + "*.csv");
            Assert.Single(files);
            return File.ReadAllLines(files[0],Encoding.UTF8);
        }

        static string[] Expected(Func<(string title, int price, string date, string category),bool> match,int count) {
            // The stub shows prices as, for example, 6,578円, while the expected line holds 6578.
            // The CSV therefore stores plain digits without the separator or the yen sign.
            return new[] { "タイトル,値段,発売日" }.Concat(ShopServer.Catalogue.Where(match).Take(count).Select(item => item.title + "," + item.price + "," + item.date)).ToArray();
        }

        [Fact]
        public void GetData_CategoryAndKeywordEntries_WriteOneCsvEach() {
            Form1 form = Open();
            Add(form,0,"ゲーム","20件");
            Add(form,1,"風","100件");
            Find<Button>(form,"button_selectall").PerformClick();
            GetData(form);
            // ゲームは3ページ目で、キーワードは2ページ目 (空) で終わる
            Assert.Equal(Expected(item => item.category == "1",20),Csv("【カテゴリ】ゲーム 【取得件数】20件"));
            // 風 matches four catalogue titles in different categories (風のクロニクル, 風来の剣士, 風の谷の記録,
            // 夏の風景). All four fit on page 1, so page 2 is empty.
            Assert.Equal(Expected(item => item.title.Contains("風"),100),Csv("【キーワード】風 【取得件数】100件"));
            // The ten games arrive as pages of 4, 4 and 2. The short third page ends the fetch
            // before 20 is reached.
            Assert.Equal(new[] { "【カテゴリ】ゲーム 【取得件数】20件 … [ 完了:10件 ]","【キーワード】風 【取得件数】100件 … [ 完了:4件 ]" },Rows(form));
        }

        [Fact]
        public void GetData_CountStopsAtThePageThatReachesIt() {
            Form1 form = GetGameData("5件");
            // With a count of 5, page 1 gives 4 (below 5) and page 2 raises the total to 8.
            // Fetching stops there, and all 8 items are kept, not cut down to 5.
            Assert.Equal(Expected(item => item.category == "1",2 * ShopServer.PageSize),Csv("【カテゴリ】ゲーム 【取得件数】5件"));
            Assert.Equal(new[] { "【カテゴリ】ゲーム 【取得件数】5件 … [ 完了:8件 ]" },Rows(form));
        }

        [Fact]
        public void GetData_LastPageBelowCount_SavesWhatWasFetched() {
            // With ENDPAGE=3 only pages 1 and 2 are fetched, so 8 of the 10 games are saved and
            // the count of 20 is never reached.
            string ini = File.ReadAllText("suruganokaze_system.ini",ShiftJIS).Replace("ENDPAGE=100","ENDPAGE=3");
            File.WriteAllText("suruganokaze_system.ini",ini,ShiftJIS);
            Form1 form = GetGameData("20件");
            Assert.Equal(Expected(item => item.category == "1",2 * ShopServer.PageSize),Csv("【カテゴリ】ゲーム 【取得件数】20件"));
            form.Dispose();
            // Removed so that Csv finds a single file for the second run.
            File.Delete(Directory.GetFiles(".","*.csv")[0]);

            // 最後のページ (2ページ目) を閉じたポートに向ける
            File.WriteAllText("suruganokaze_system.ini",ini.Replace("http://127.0.0.1:18080/search?category","http://127.0.0.1:<PAGE>8080/search?category"),ShiftJIS);
            form = GetGameData("20件");
            Assert.Equal(Expected(item => item.category == "1",ShopServer.PageSize),Csv("【カテゴリ】ゲーム 【取得件数】20件"));
        }

        [Fact]
        public void GetData_MoreTitlesThanPrices_Finishes() {
            // ページの <title> も拾うので、販売名が値段より1つ多い
            File.WriteAllText("suruganokaze_system.ini",File.ReadAllText("suruganokaze_system.ini",ShiftJIS).Replace("GETTITLE=<p class=\"title\">(?<title>[^<]*)</p>","GETTITLE=title\"?>(?<title>[^<]+)<"),ShiftJIS);
            Form1 form = GetGameData("20件");
            // The row still reports 10, so the extra title from each page does not raise the
            // count.
            Assert.Equal(new[] { "【カテゴリ】ゲーム 【取得件数】20件 … [ 完了:10件 ]" },Rows(form));
        }

        [Fact]
        public void Cancel_DuringFetch_StopsIt() {
            Form1 form = Open();
            Add(form,0,"ゲーム","100件");
            Add(form,1,"風","100件");
            Find<Button>(form,"button_selectall").PerformClick();
            Button button = Find<Button>(form,"button_getdata");
            button.PerformClick();
            // The caption changes at once, so the fetch runs in the background while this thread
            // continues.
            Assert.Equal("キャンセル",button.Text);
            button.PerformClick();
            // 取得中の要求が戻るまでは、削除も再開もできない
            Find<CheckedListBox>(form,"checkedListBox_main").SelectedIndex = 0;
            Find<Button>(form,"button_delete").PerformClick();
            button.PerformClick();
            // The button stays disabled until the pending request returns, so this waits for the
            // cancel to finish.
            Pump(() => button.Enabled);
            string[] plain = { "【カテゴリ】ゲーム 【取得件数】100件","【キーワード】風 【取得件数】100件" };
            Assert.Equal(plain,Rows(form));
            Assert.Equal("データ取得",button.Text);
            // The cancel comes before any page finishes, so no CSV is written and the rows keep no
            // status suffix.
            Assert.Empty(Directory.GetFiles(".","*.csv"));
        }

        [Fact]
        public void GetData_NoAnswerFromCheckOnlineURL_ShowsErrorAndFetchesNothing() {
            // Binding to port 0 lets the OS pick a free port. Stopping the listener leaves that
            // port most likely closed when Form1 tries it.
            TcpListener closed = new TcpListener(IPAddress.Loopback,0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            File.WriteAllText("suruganokaze_system.ini",File.ReadAllText("suruganokaze_system.ini",ShiftJIS).Replace("CheckOnlineURL=http://127.0.0.1:18080/","CheckOnlineURL=http://127.0.0.1:" + port + "/"),ShiftJIS);
            Form1 form = Open();
            Add(form,0,"ゲーム","5件");
            Find<Button>(form,"button_selectall").PerformClick();
            // The error box is modal inside the click, so it is closed from within the helper;
            // afterwards the button keeps its idle caption.
            Assert.Equal("インターネットに接続できません。",CloseMessageBox(() => Find<Button>(form,"button_getdata").PerformClick()));
            Assert.Equal("データ取得",Find<Button>(form,"button_getdata").Text);
            Assert.Empty(Directory.GetFiles(".","*.csv"));
        }
    }
}
