using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

namespace I18N
{
  /// <summary>
  /// Internationalisation class for GUI elements.
  /// It provides methods for translating messages and localizing
  /// GUI elements in the C# application. The translations are
  /// similar to the GNU Gettext scheme.
  /// </summary>
    public partial class I18n
  {
    private I18n()
    {
    }
    public const string CAPTION = "Caption";
    public const string MENU = "Menu";
    public const string TOOLBAR = "Tool";
    public const string TOOLTIP = "Tooltip";
    public const string DOC_CONTENT = "Document Content";
    public const string DIALOG = "Dialog";
    public const string LABEL = "Label";
    private static readonly char[] SEPARATOR = { '\t' };
    private static StreamWriter log;

    /// <summary>
    /// Collect all locales present in the resource file "messages.txt".
    /// The English locale is always there.
    /// </summary>
    /// <value>List of available language codes</value>
    public static List<String> Locales
    {
      get
      {
        List<String> available = new List<String>();
        available.Add("en");
        StreamReader reader = null;
        try
        {
          reader = new StreamReader("messages.txt");
          // An empty or missing file makes ReadLine return null and the Split throw; the catch
          // then closes the reader and leaves only the English entry.
          String[] header = reader.ReadLine().Split(SEPARATOR);
          // Columns 0 and 1 hold the source text and the category, so locale codes start at index
          // 2.
          for (int i = 2; i < header.Length; i++)
          {
            available.Add(header[i]);
          }
          reader.Close();
        }
        catch
        {
          if (reader != null) reader.Close();
        }
        return available;
      }
    }

    /// <summary>
    /// Get a locale for language ID, for instance 0x0809 for "en_GB"
    /// </summary>
    /// <param name="languageID">number of language</param>
    /// <returns>locale</returns>
    public static String LocaleFor(int languageID)
    {
      // Falls back to the current UI culture when no installed culture has this LCID.
      String locale = CultureInfo.CurrentUICulture.Name;
      CultureInfo[] info = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
      for (int i = 0; i < info.Length; i++)
      {
        CultureInfo cult = info[i];
        if (languageID == cult.LCID)
        {
          locale = cult.Name;
          break;
        }
      }
      // The file's header names locales with an underscore, e.g. "en_GB", where .NET has "en-GB".
      return locale.Replace('-', '_');
    }

    /// <summary>
    /// Set the GUI locale by reading a map of message resources from "messages.txt"
    /// </summary>
    /// <param name="locale">the language code</param>
    public static void SetGuiLanguage(String locale)
    {
      // Cleared first, so on any early return the table stays empty and Msg passes texts through
      // untranslated.
      messages.Clear();
      String fileName = "messages.txt";
      if (File.Exists(fileName))
      {
        StreamReader reader = null;
        try
        {
          reader = new StreamReader(fileName);
          String header = reader.ReadLine();
          String[] headerElements = header.Split(SEPARATOR);
          int column = findLocale(headerElements, locale);
          // A miss on the full name retries with the requested locale's language alone, e.g. "de"
          // for "de_AT".
          if (column == headerElements.Length)
          {
            //short form xx
            locale = locale.Split('_', '-')[0];
            column = findLocale(headerElements, locale);
          }
          // Column 0 means English was requested: the source texts are already English, so nothing
          // is loaded.
          if (column == headerElements.Length || column == 0)
          {
            reader.Close();
            if (column == headerElements.Length)
            {
              LogWrite("I18n: Locale not found!", locale + "-" + locale.Length + " " + column + "/" + headerElements.Length + " not in " + header);
            }
            return;
          }
          MsgKey key;
          for (String line = reader.ReadLine(); line != null; line = reader.ReadLine())
          {
            // Splitting into at most column+2 parts keeps any tabs after the wanted column inside
            // the last element, which is never read.
            String[] lineElements = line.Split(SEPARATOR, column + 2);
            // Rows too short to reach the locale column are skipped, so their texts later count as
            // missing.
            if (lineElements.Length > column)
            {
              // The key keeps the escaped form from the file, matching the Escape applied in Msg.
              key.message = lineElements[0];
              key.context = lineElements[1];
              // An empty translation cell maps the text to itself, so it is not reported as
              // missing.
              messages[key] = lineElements[column].Length > 0 ? lineElements[column] : key.message;
            }
          }
          reader.Close();
        }
        catch (Exception e)
        {
          if (reader != null) reader.Close();
          MessageBox.Show("Couldn't read locale " + locale + ": " + e.Message + "\n" + e.StackTrace);
        }
      }
    }

    /// <summary>
    /// Find the column for a specific locale in the header row of a File,
    /// in which languages are separated by tabs.
    /// </summary>
    /// <param name="header">header list</param>
    /// <param name="locale">locale to look for</param>
    /// <returns>the index or header.Length if nothing found</returns>
    private static int findLocale(String[] header, String locale)
    {
      int index = 0;
      while (index < header.Length && !locale.Equals(header[index]))
      {
        index++;
      }
      // Only a two-letter code gets a prefix match, e.g. "de" finds the first header starting with
      // "de", such as "de_DE".
      if (index == header.Length && locale.Length == 2)
      {
        // maybe we find language with locale, which we take for locale
        index = 0;
        while (index < header.Length && !header[index].StartsWith(locale))
        {
          index++;
        }
      }
      // English variants that have no column of their own fall back to column 0, the untranslated
      // source text.
      if (index == header.Length && (locale == "C" || locale == "en" || locale.StartsWith("en_")))
      {
        // use internal English default
        index = 0;
      }
      return index;
    }

    /// <summary>
    /// Translate the message for the current locale
    /// </summary>
    /// <param name="txt">the text in the source language</param>
    /// <param name="comment">an explanation to the message for context-sensitive translation</param>
    /// <returns>the translated text</returns>
    public static String Msg(String txt, String comment)
    {
      if (txt == null || txt.Length == 0) return "";
      // With an empty table every text passes through unchanged and nothing is logged.
      if (messages.Count == 0) return txt;
      MsgKey key = new MsgKey(Escape(txt), comment);
      if (messages.ContainsKey(key))
      {
        return Unescape(messages[key]);
      }
      // A missing key is recorded and marked with a "?!" prefix so untranslated texts stand out on
      // screen.
      LogWrite(txt, comment);
      return "?!" + txt;
    }

    /// <summary>
    /// Log all mssing messages in the file "messages.txt"
    /// </summary>
    /// <param name="txt">the message to translate</param>
    /// <param name="comment">the category or context</param>
    private static void LogWrite(String txt, String comment)
    {
      // The file is rewritten on each missing text, from its rows read anew, and the text is
      // appended; the writer is closed after it, so the file can be read again in this run.
      if (log == null)
      {
        // open file appending to existing content, overwriting message keys but keeping translations
        String fileName = "messages.txt";
        if (File.Exists(fileName))
        {
          Dictionary<string, bool> lines = new Dictionary<string, bool>();
          StreamReader reader = new StreamReader(fileName);
          String header = reader.ReadLine();
          while (!reader.EndOfStream)
          {
            String line = reader.ReadLine();
            if (line == null || line.Equals("")) continue;
            // Duplicate rows collapse into one, keyed by the whole line, so rows that differ only
            // in translation all stay.
            lines[line] = true; //store each line only one time
          }
          reader.Close();
          // Truncate empties the file before the collected rows are written back, so an exception
          // while writing leaves it partly written.
          log = new StreamWriter(new FileStream(fileName, FileMode.Truncate, FileAccess.Write));
          log.WriteLine(header);
          foreach (KeyValuePair<string, bool> keyValue in lines)
          {
            log.WriteLine(keyValue.Key);
          }
        }
        else
        {
          log = new StreamWriter(new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write));
          // A new file gets a header with one target locale column; logged rows carry only source
          // text and category.
          log.WriteLine("# Default Language\tCategory\t" + "de_DE");
        }
      }
      log.WriteLine(Escape(txt) + "\t" + comment);
      log.Close();
      log = null;
    }

    /// <summary>
    /// Translate the message for the current locale ignoring the context
    /// </summary>
    /// <param name="txt">the text in the source language</param>
    /// <returns>the translation</returns>
    public static String Msg(string txt)
    {
      return Msg(txt, "");
    }

    /// <summary>
    /// escape special chars coming from C# code
    /// </summary>
    /// <param name="txt">input</param>
    /// <returns>escaped</returns>
    private static String Escape(String txt)
    {
      // Tabs and line breaks would break the tab-separated, line-based file, so they are stored as
      // backslash sequences.
      return txt.Replace("\r", "\\r").Replace("\t", "\\t").Replace("\n", "\\n");
    }

    /// <summary>
    /// Undo the effect of Escape
    /// </summary>
    /// <param name="txt">escaped text</param>
    /// <returns>readable text</returns>
    private static String Unescape(String txt)
    {
      // The reverse order does not matter for these three pairs, but a literal backslash followed
      // by r, t or n in a translation is also converted.
      return txt.Replace("\\r", "\r").Replace("\\t", "\t").Replace("\\n", "\n");
    }

    /// <summary>
    /// Localize the given form.
    /// Change form's texts to the current locale if specified by the filename messages.txt.
    /// Starting from the top-level form, all 
    /// Buttons, CheckBoxes, CheckedListBox, ComboBoxes,
    /// GroupBoxes, Labels, ListBoxes, ListViews,
    /// RadioButtons, TabControls, TabPages, TextBoxes,
    /// ToolBars, TreeViews are processed.
    /// All other GUI elements are skipped.
    /// </summary>
    /// <param name="form">the form to localize.</param>
    /// <param name="category">the underlying section of the stringtable.</param>
    public static void LocalizeForm(Form form, String category)
    {
      form.Text = Msg(form.Text, category);
      Localize(form.Controls, category);
    }

    /// <summary>
    /// Localize controls by converting control.Text strings
    /// according to the current locale.
    /// </summary>
    /// <param name="coll">the controls of a special form.</param>
    /// <param name="category">the underlying section of the stringtable.</param>
    public static void Localize(Control.ControlCollection coll, String category)
    {
      foreach (Control control in coll)
      {
        Localize(control, category);
      }
    }

    /// <summary>
    /// Localize one control
    /// </summary>
    /// <param name="control">the control</param>
    /// <param name="category">the category of control</param>
    public static void Localize(Control control, String category)
    {
      // RadioButton and CheckBox derive from ButtonBase, not Button, so they reach their own
      // branches.
      if (control is Button) LocalizeButton((Button)control, category);
      else if (control is CheckBox) LocalizeCheckBox((CheckBox)control, category);
      else if (control is CheckedListBox) LocalizeCheckedListBox((CheckedListBox)control, category);
      else if (control is ComboBox) LocalizeComboBox((ComboBox)control, category);
      else if (control is Form) LocalizeForm((Form)control, category);
      else if (control is GroupBox) LocalizeGroupBox((GroupBox)control, category);
      else if (control is Label) LocalizeLabel((Label)control, category);
      else if (control is ListBox) LocalizeListBox((ListBox)control, category);
      else if (control is ListView) LocalizeListView((ListView)control, category);
      else if (control is RadioButton) LocalizeRadioButton((RadioButton)control, category);
      else if (control is TabControl) LocalizeTabControl((TabControl)control, category);
      else if (control is TabPage) LocalizeTabPage((TabPage)control, category);
      else if (control is TextBox) LocalizeTextBox((TextBox)control, category);
      else if (control is ToolBar) LocalizeToolBar((ToolBar)control, category);
      else if (control is ToolStrip) LocalizeToolStrip((ToolStrip)control, category);
      else if (control is TreeView) LocalizeTreeView((TreeView)control, category);
      else if (control is DataGridView || control is VScrollBar
        || control is HScrollBar || control is NumericUpDown
        || control is PictureBox || control is ProgressBar
        || control is TrackBar)
      {
        // do nothing for these GUI elements
      }
      else if (control is SplitContainer) LocalizeSplitContainer((SplitContainer)control, category);
      else if (control is Panel) LocalizePanel((Panel)control, category);
      else
      {
        if (control != null)
        {
          // Any control type not listed stops localization of the whole form with an exception;
          // add new types above.
          throw new Exception("I18N.LocalizeControl: not yet implemented: " + control.GetType());
        }
        else throw new Exception("I18N.LocalizeControl: argument is null");
      }
    }

    /// <summary>
    /// Translate a radio button
    /// </summary>
    /// <param name="radioButton">the button to translate</param>
    /// <param name="category">the context</param>
    private static void LocalizeRadioButton(RadioButton radioButton, string category)
    {
      radioButton.Text = Msg(radioButton.Text, category);
    }
    /// <summary>
    /// Translate a list box
    /// </summary>
    /// <param name="listBox">the list box to translate</param>
    /// <param name="category">the context</param>
    private static void LocalizeListBox(ListBox listBox, String category)
    {
      // nothing here
    }

    /// <summary>
    /// Translate a list view
    /// </summary>
    /// <param name="listview">the list view to translate</param>
    /// <param name="category">the context</param>
    private static void LocalizeListView(ListView listview, String category)
    {
      // nothing there
    }

    //
    // public methods to call explicitly when needed:
    //

    /// <summary>
    /// Translate a check box
    /// </summary>
    /// <param name="checkBox">the button to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeCheckBox(CheckBox checkBox, String category)
    {
      checkBox.Text = Msg(checkBox.Text, category);
    }

    /// <summary>
    /// Translate a combo box
    /// </summary>
    /// <param name="comboBox">the combo box to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeComboBox(ComboBox comboBox, String category)
    {
      for (int i = 0; i < comboBox.Items.Count; i++)
      {
        // Only string items are replaced; other item objects keep their own display text.
        if (comboBox.Items[i] is String) comboBox.Items[i] = Msg((String)comboBox.Items[i], category);
      }
    }

    /// <summary>
    /// Translate a checked list box
    /// </summary>
    /// <param name="checkedListBox">the checked list box to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeCheckedListBox(CheckedListBox checkedListBox, String category)
    {
      for (int i = 0; i < checkedListBox.Items.Count; i++)
      {
        if (checkedListBox.Items[i] is String) checkedListBox.Items[i] = Msg((String)checkedListBox.Items[i], category);
      }
    }

    /// <summary>
    /// Translate the buttons of a tool bar
    /// </summary>
    /// <param name="toolBar">the tool bar to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeToolBar(ToolBar toolBar, String category)
    {
      foreach (ToolBarButton button in toolBar.Buttons)
      {
        button.Text = Msg(button.Text, category);
      }
    }

    /// <summary>
    /// Translate the items of a tool strip, menu strip or status strip
    /// </summary>
    /// <param name="toolStrip">the tool strip to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeToolStrip(ToolStrip toolStrip, String category)
    {
      foreach (ToolStripItem item in toolStrip.Items)
      {
        item.Text = Msg(item.Text, category);
      }
    }

    /// <summary>
    /// Translate the nodes of a tree view, child nodes included
    /// </summary>
    /// <param name="treeView">the tree view to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeTreeView(TreeView treeView, String category)
    {
      LocalizeTreeNodes(treeView.Nodes, category);
    }

    /// <summary>
    /// Translate tree nodes and their child nodes
    /// </summary>
    /// <param name="nodes">the nodes to translate</param>
    /// <param name="category">the context</param>
    private static void LocalizeTreeNodes(TreeNodeCollection nodes, String category)
    {
      foreach (TreeNode node in nodes)
      {
        node.Text = Msg(node.Text, category);
        LocalizeTreeNodes(node.Nodes, category);
      }
    }

    /// <summary>
    /// Translate a group box
    /// </summary>
    /// <param name="groupBox">the group box to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeGroupBox(GroupBox groupBox, String category)
    {
      groupBox.Text = Msg(groupBox.Text, category);
      Localize(groupBox.Controls, category);
    }

    /// <summary>
    /// Translate a label
    /// </summary>
    /// <param name="label">the label to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeLabel(Label label, String category)
    {
      label.Text = Msg(label.Text, category);
    }

    /// <summary>
    /// Translate a tabbed pane of a dialog
    /// </summary>
    /// <param name="tabControl">the tab control to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeTabControl(TabControl tabControl, String category)
    {
      Localize(tabControl.Controls, category);
    }

    /// <summary>
    /// Translate one page of a tabbed pane of a dialog
    /// </summary>
    /// <param name="tabPage">the tab to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeTabPage(TabPage tabPage, String category)
    {
      tabPage.Text = Msg(tabPage.Text, category);
      Localize(tabPage.Controls, category);
    }

    /// <summary>
    /// Translate a panel</summary>
    /// <param name="panel">the panel to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizePanel(Panel panel, String category)
    {
      Localize(panel.Controls, category);
    }
    /// <summary>
    /// split container
    /// </summary>
    /// <param name="split">the split container to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeSplitContainer(SplitContainer split, string category)
    {
      Localize(split.Panel1, category);
      Localize(split.Panel2, category);
    }

    /// <summary>
    /// Translate a text field
    /// </summary>
    /// <param name="textBox">the text box to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeTextBox(TextBox textBox, String category)
    {
      // nothing here
    }

    /// <summary>
    /// Translate tooltips recursively within all control elements of a container
    /// </summary>
    /// <param name="toolTips">the tooltip provider</param>
    /// <param name="controls">the container to scan</param>
    public static void LocalizeToolTips(ToolTip toolTips, Control.ControlCollection controls)
    {
      foreach (Control c in controls)
      {
        // Controls without a tooltip give an empty text, which Msg returns unchanged as empty.
        toolTips.SetToolTip(c, Msg(toolTips.GetToolTip(c), I18n.TOOLTIP));
        if (c is TabControl)
        {
          // Tab pages are walked explicitly; controls nested in panels or group boxes are not
          // visited.
          foreach (TabPage tp in ((TabControl)c).TabPages)
          {
            toolTips.SetToolTip(tp, Msg(toolTips.GetToolTip(tp), I18n.TOOLTIP));
            LocalizeToolTips(toolTips, tp.Controls);
          }
        }
      }
    }

    /// <summary>
    /// Translate a button
    /// </summary>
    /// <param name="button">the button to translate</param>
    /// <param name="category">the context</param>
    public static void LocalizeButton(ButtonBase button, String category)
    {
      button.Text = Msg(button.Text, category);
    }

    /// <summary>
    /// Translate a vector of menu items
    /// </summary>
    /// <param name="menu">the menu to translate</param>
    public static void LocalizeMenu(Menu menu)
    {
      foreach (MenuItem item in menu.MenuItems)
      {
        LocalizeMenuItem(item);
      }
    }

    /// <summary>
    /// Translate a menu item
    /// </summary>
    /// <param name="item">the menu item to translate</param>
    public static void LocalizeMenuItem(MenuItem item)
    {
      // Submenu items are not visited; only the given item's own text is translated.
      item.Text = Msg(item.Text, MENU);
    }

    /// <summary>
    /// The Message key-value store
    /// </summary>
    private static Dictionary<MsgKey, String> messages = new Dictionary<MsgKey, string>();
  }
}
