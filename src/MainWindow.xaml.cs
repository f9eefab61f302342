/*
 * Lets the user pick a mail file by dialog or by drag and drop, and tells mbox from pst by its
 * first four bytes. It then runs the matching extractor inside a modal progress window. The
 * results are numbered from 1 and bound to two grids as CEmail and CPhone rows. The save menus
 * write those rows one per line, but while demoVersion is set they only show a message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Text;
using System.IO;
using System.Windows.Threading;
using System.ComponentModel;
using System.Diagnostics;

namespace ExtractorEmailPhone
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  
  public partial class MainWindow : Window
  {
    //demo version without save data
    bool demoVersion = true;
    string fname = "";
    /// <summary>
    /// Both extractors live as long as the window, so each run clears and refills the same
    /// instance.
    /// </summary>
    public ExtractEmailsPhoneMbox extractMbox = new ExtractEmailsPhoneMbox();
    public ExtractEmailsPhonePst extractPst = new ExtractEmailsPhonePst();

    public MainWindow()
    {
      InitializeComponent();

      if (demoVersion)
      {
        //add demo version label in program title
        mainWindow.Title = "Demo version WELSABEX Software 1.0";
      }
    }

    //open file with dialog window
    private void ButtonOpenFile_Click(object sender, RoutedEventArgs e)
    {
      OpenFileDialog openFileDialog = new OpenFileDialog();
      if (openFileDialog.ShowDialog() == true)
      { 
        fname = openFileDialog.FileName;
        statusFileName.Content = fname;
        
        // Passing nulls works because ButtonFind_Click reads neither argument.
        ButtonFind_Click(null, null);
      }
    }

    //find email and phones click
    private void ButtonFind_Click(object sender, RoutedEventArgs e)
    {
      if (string.IsNullOrEmpty(fname))
        return;

      //define file format by first bytes in file
      ExtractInterface extractClass = extractPst;
      var fi = new FileInfo(fname);
      byte[] head = new byte[4];
      try
      {
        using (var fs = fi.OpenRead())
        {
          int count = fs.Read(head, 0, head.Length);
          // A file shorter than four bytes ends the click silently, before the button is disabled.
          if (count != head.Length)
            return;
        }

        string str = Encoding.ASCII.GetString(head);
        // An mbox file begins with "From" on its first separator line, and the next string is
        // compared as the pst head. Any other head shows a message and returns.
        if (str == "From")
          extractClass = extractMbox;
        else if (str == "!BDN")
          extractClass = extractPst;
        else
        {
          MessageBox.Show("File is not pst or mbox format");
          return;
        }
      }
      catch (IOException)
      {
      }

      //extract data from file
      try
      {
        //disable button find
        buttonFind.IsEnabled = false;

        List<string> emails = null;
        List<string> phones = null;

        var win = new WindowProgress();
        win.fname = fname;
        win.extractClass = extractClass;

        // ShowDialog blocks until the progress window closes, so the results are read only after
        // the run ends. After Cancel the partial counts are still shown.
        win.ShowDialog();
        // A failed extraction is shown as an error below, not as results.
        if (win.error != null)
          throw win.error;

        //get result
        emails = extractClass.GetEmails();
        phones = extractClass.GetPhones();

        //add result in data grid
        var cEmails = new List<CEmail>();
        for (int i = 0; i < emails.Count; i++)
        {
          cEmails.Add(new CEmail(i + 1, emails[i]));
        }

        dataGridEmails.ItemsSource = cEmails;

        var cPhones = new List<CPhone>();
        for (int i = 0; i < phones.Count; i++)
        {
          cPhones.Add(new CPhone(i + 1, phones[i]));
        }

        dataGridPhones.ItemsSource = cPhones;
      }
      catch (Exception ex)
      {
        // An error rethrown from the progress window lands here before the grids are touched, so
        // they keep their previous rows.
        MessageBox.Show(ex.Message, "Error");
      }
      finally
      {
        // Runs on every exit from the try, so the button is enabled again even after an error.
        buttonFind.IsEnabled = true;
      }
    }

    //dialong menu for demo version
    void DemoDialog()
    {
      MessageBox.Show("This function work in full vesion");
    }

    //save data from email datagrid
    private void ContextMenuSaveEmails_Click(object sender, RoutedEventArgs e)
    {
      // While demoVersion is true, saving stops here after the message.
      if (demoVersion)
      {
        DemoDialog();
        return;
      };

      if (dataGridEmails.Items.IsEmpty)
        return;

      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.FileName = "emails.txt";
      saveFileDialog.Filter = "Text files (*.txt)|*.txt|Csv files (*.csv)|*.csv|All files (*.*)|*.*";
      saveFileDialog.DefaultExt = ".txt";
      saveFileDialog.AddExtension = true;

      if (saveFileDialog.ShowDialog() == true)
      {
        // The cast succeeds only for the list set by ButtonFind_Click; any other source writes
        // nothing.
        List<CEmail> cEmailsInItemsSource = dataGridEmails.ItemsSource as List<CEmail>;
        if (cEmailsInItemsSource != null)
        {
          List<string> strings = new List<string>();
          foreach (var it in cEmailsInItemsSource)
          {
            strings.Add(it.Email);
          }
          // Writes one address per line; choosing the csv filter changes only the extension, not
          // the content.
          File.WriteAllLines(saveFileDialog.FileName, strings);
        }
      }
    }

    //save data from phone datagrid
    private void ContextMenuSavePhones_Click(object sender, RoutedEventArgs e)
    {
      if (demoVersion)
      {
        DemoDialog();
        return;
      };

      if (dataGridPhones.Items.IsEmpty)
        return;

      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.FileName = "phones.txt";
      saveFileDialog.Filter = "Text files (*.txt)|*.txt|Csv files (*.csv)|*.csv|All files (*.*)|*.*";
      saveFileDialog.DefaultExt = ".txt";
      saveFileDialog.AddExtension = true;

      if (saveFileDialog.ShowDialog() == true)
      {
        // Writes the digit-only phone strings one per line, in the grid's row order.
        List<CPhone> cPhonesInItemsSource = dataGridPhones.ItemsSource as List<CPhone>;
        if (cPhonesInItemsSource != null)
        {
          List<string> strings = new List<string>();
          foreach (var it in cPhonesInItemsSource)
          {
            strings.Add(it.Phone);
          }
          File.WriteAllLines(saveFileDialog.FileName, strings);
        }
      }
    }

    //open mbox or pst file by drag and drop into main window
    private void mainWindow_Drop(object sender, DragEventArgs e)
    {
      // Only the first of several dropped files is used, and a drop without file paths is ignored.
      var droppedFilePaths = e.Data.GetData(DataFormats.FileDrop) as string[];
      if (droppedFilePaths != null && droppedFilePaths.Length > 0)
      {
        fname = droppedFilePaths[0];
        statusFileName.Content = fname;
        // BeginInvoke lets the drop event return before the modal progress window opens.
        Dispatcher.BeginInvoke(new Action(() => { ButtonFind_Click(null, null); }));
      }
    }

    //save main window size on close
    private void mainWindow_Closing(object sender, CancelEventArgs e)
    {
      // Persists user settings such as the stored window width and height.
      Properties.Settings.Default.Save();
    }

    //open homepage or basket
    private void ButtonOpenUrl_Click(object sender, RoutedEventArgs e)
    {
      string url = "http://www.welsabex.example/";

      Button buttonSender = (Button)sender;
      // The clicked button's Name picks the page, so a renamed basket button would open the home
      // page.
      if (buttonSender.Name == "buttonBasket")
        url = "http://www.welsabex.example/order.html";

      ProcessStartInfo psi = new ProcessStartInfo(url);
      psi.UseShellExecute = true;
      Process.Start(psi);
    }
  }

  //class for data grid
  public class CEmail
  {
    public int Number { get; set; }
    public string Email { get; set; }

    public CEmail(int number, string email)
    {
      Number = number;
      Email = email;
    }
  }

  //class for data grid
  public class CPhone
  {
    public int Number { get; set; }
    public string Phone { get; set; }

    public CPhone(int number, string phone)
    {
      Number = number;
      Phone = phone;
    }
  }
}
