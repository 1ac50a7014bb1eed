/*
 * Tests the I18n translation table against a messages.txt written into a fresh working folder per
 * test: which locales are offered, how a requested language falls back, how missing texts are
 * logged, and how forms, tool tips and menus get translated. Each test writes the file before
 * calling SetGuiLanguage.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using I18N;
using Xunit;

// The working folder, I18n's table and Report.Instance are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElvaRel.Tests
{
  public class I18nTests
  {
    /// <summary>
    /// Tab-separated: key, category, then one column per locale; tests append a tab and fr_FR to
    /// get a second language column.
    /// </summary>
    private const String HEADER = "# Default Language\tCategory\tde_DE";

    /// <summary>
    /// Make a new working folder holding a messages.txt of the given lines.
    /// </summary>
    private static void UseMessages(params String[] lines)
    {
      // A random folder keeps one test's file, and the lines I18n appends to it, away from the
      // others.
      String folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(folder);
      Environment.CurrentDirectory = folder;
      File.WriteAllLines("messages.txt", lines);
    }

    [Fact]
    public void LocalesAreEnglishAndTheHeaderColumns()
    {
      UseMessages(HEADER + "\tfr_FR");
      // English comes first though it has no column; the rest follow the header, so de_DE and
      // fr_FR.
      Assert.Equal(new List<String> { "en", "de_DE", "fr_FR" }, I18n.Locales);
      File.Delete("messages.txt");
      // With the file gone only en is left, so Locales must reflect the file as it is now.
      Assert.Equal(new List<String> { "en" }, I18n.Locales);
    }

    [Fact]
    public void LocaleForFallsBackToTheCurrentUICultureInTheFilesForm()
    {
      CultureInfo culture = CultureInfo.CurrentUICulture;
      CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
      try
      {
        // For this argument the expected result is the current UI culture's name with the hyphen
        // made an underscore: en-GB becomes en_GB.
        Assert.Equal("en_GB", I18n.LocaleFor(0x7FFF));
      }
      finally
      {
        CultureInfo.CurrentUICulture = culture;
      }
    }

    [Fact]
    public void SetGuiLanguageAndMsgTranslateAndLogMissingTexts()
    {
      UseMessages(HEADER + "\tfr_FR", "Cancel\tDialog\tAbbrechen\tAnnuler", "One\\nTwo\tLabel\tEins\\nZwei");
      I18n.SetGuiLanguage("en");
      Assert.Equal("Missing", I18n.Msg("Missing", I18n.DIALOG));
      // fr_CA has no column and falls to fr_FR, the column of the same language.
      I18n.SetGuiLanguage("fr_CA");
      Assert.Equal("Annuler", I18n.Msg("Cancel", I18n.DIALOG));
      I18n.SetGuiLanguage("de");
      Assert.Equal("Abbrechen", I18n.Msg("Cancel", I18n.DIALOG));
      // The key with a real newline matches the file's escaped \n, and the German text comes back
      // with \n turned into a newline.
      Assert.Equal("Eins\nZwei", I18n.Msg("One\nTwo", I18n.LABEL));
      // Under German a missing key comes back prefixed with ?! and is appended to the file as key
      // and category.
      Assert.Equal("?!Missing", I18n.Msg("Missing", I18n.DIALOG));
      // Only one Missing line is added, though the key was asked for twice, and the existing lines
      // stay as written.
      Assert.Equal(new[] { HEADER + "\tfr_FR", "Cancel\tDialog\tAbbrechen\tAnnuler", "One\\nTwo\tLabel\tEins\\nZwei", "Missing\tDialog" },
        File.ReadAllLines("messages.txt"));
      Assert.Equal(new List<String> { "en", "de_DE", "fr_FR" }, I18n.Locales);
    }

    [Fact]
    public void LocalizeFormTranslatesEachSupportedControlAndRejectsOthers()
    {
      UseMessages(HEADER, "Title\tDialog\tTitel", "Group\tDialog\tGruppe", "Label\tDialog\tBeschriftung",
        "Page\tDialog\tSeite", "Radio\tDialog\tAuswahl", "Check\tDialog\tHaken", "Button\tDialog\tKnopf",
        "Item\tDialog\tEintrag", "Tool\tDialog\tWerkzeug", "Strip\tDialog\tLeiste", "Node\tDialog\tKnoten",
        "Child\tDialog\tKind");
      I18n.SetGuiLanguage("de");
      GroupBox group = new GroupBox { Text = "Group" };
      group.Controls.Add(new Label { Text = "Label" });
      TabPage page = new TabPage("Page");
      page.Controls.Add(new RadioButton { Text = "Radio" });
      TabControl tabs = new TabControl();
      tabs.TabPages.Add(page);
      Panel panel = new Panel();
      panel.Controls.Add(new CheckBox { Text = "Check" });
      SplitContainer split = new SplitContainer();
      split.Panel2.Controls.Add(new Button { Text = "Button" });
      ComboBox combo = new ComboBox();
      combo.Items.Add("Item");
      CheckedListBox checkedList = new CheckedListBox();
      checkedList.Items.Add("Item");
      ListBox list = new ListBox();
      list.Items.Add("Item");
      ToolBar toolBar = new ToolBar();
      toolBar.Buttons.Add("Tool");
      MenuStrip strip = new MenuStrip();
      strip.Items.Add("Strip");
      TreeView tree = new TreeView();
      tree.Nodes.Add("Node").Nodes.Add("Child");
      Form form = new Form { Text = "Title" };
      form.Controls.AddRange(new Control[] { group, tabs, panel, split, combo, checkedList, list, toolBar, strip, tree,
        new TextBox { Text = "Typed" }, new ListView(), new ProgressBar() });

      I18n.LocalizeForm(form, I18n.DIALOG);

      Assert.Equal(new[] { "Titel", "Gruppe", "Beschriftung", "Seite", "Auswahl", "Haken", "Knopf" },
        new[] { form.Text, group.Text, group.Controls[0].Text, page.Text, page.Controls[0].Text, panel.Controls[0].Text,
          split.Panel2.Controls[0].Text });
      // ComboBox and CheckedListBox items are translated, the ListBox item stays Item despite its
      // entry, and the TextBox, index 10 in AddRange order, keeps Typed rather than becoming
      // ?!Typed.
      Assert.Equal(new object[] { "Eintrag", "Eintrag", "Item", "Werkzeug", "Leiste", "Knoten", "Kind", "Typed" },
        new object[] { combo.Items[0], checkedList.Items[0], list.Items[0], toolBar.Buttons[0].Text, strip.Items[0].Text,
          tree.Nodes[0].Text, tree.Nodes[0].Nodes[0].Text, form.Controls[10].Text });
      // Control types with no handling throw a plain Exception rather than being skipped.
      Exception unsupported = Assert.Throws<Exception>(() => I18n.Localize(new RichTextBox(), I18n.DIALOG));
      Assert.Contains("not yet implemented", unsupported.Message);
      Assert.Contains("argument is null", Assert.Throws<Exception>(() => I18n.Localize((Control)null, I18n.DIALOG)).Message);
    }

    [Fact]
    public void LocalizeToolTipsAndMenuTranslateTheirTexts()
    {
      UseMessages(HEADER, "Tip\tTooltip\tHinweis", "File\tMenu\tDatei");
      I18n.SetGuiLanguage("de");
      Button button = new Button();
      Label inner = new Label();
      TabPage page = new TabPage();
      page.Controls.Add(inner);
      TabControl tabs = new TabControl();
      tabs.TabPages.Add(page);
      Form form = new Form();
      form.Controls.Add(button);
      form.Controls.Add(tabs);
      ToolTip tips = new ToolTip();
      tips.SetToolTip(button, "Tip");
      tips.SetToolTip(page, "Tip");
      tips.SetToolTip(inner, "Tip");
      MainMenu menu = new MainMenu(new[] { new MenuItem("File") });

      I18n.LocalizeToolTips(tips, form.Controls);
      I18n.LocalizeMenu(menu);

      // The tab control had no tip and still has none, so only existing tips are translated; the
      // menu item uses the Menu category.
      Assert.Equal(new[] { "Hinweis", "Hinweis", "Hinweis", "", "Datei" },
        new[] { tips.GetToolTip(button), tips.GetToolTip(page), tips.GetToolTip(inner), tips.GetToolTip(tabs), menu.MenuItems[0].Text });
    }
  }
}
