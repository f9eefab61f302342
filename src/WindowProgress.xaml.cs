using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Threading;

namespace ExtractorEmailPhone
{
  /// <summary>
  /// Interaction logic for WindowProgress.xaml
  /// </summary>
  public partial class WindowProgress : Window
  {
    CancellationTokenSource ctoken;
    public string fname = "";
    // The exception that stopped the extraction, or null; the caller reports it.
    public Exception error;

    //class which contain functions for extract files
    public ExtractInterface extractClass;

    public WindowProgress()
    {
      InitializeComponent();
    }

    private void windowsProgress_Initialized(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Runs the extraction off the UI thread; when it finishes, DialogResult is true unless Cancel
    /// was pressed or the extraction threw.
    /// </summary>
    async void Start()
    {
      ctoken = new CancellationTokenSource();
      progressBarExtract.Value = 0;

      try
      {
        // The token is also checked inside ExtractFromFile, so cancelling mid-run stops the loop
        // rather than the task.
        await Task.Factory.StartNew(() => this.Extract(), ctoken.Token);
      }
      catch (Exception ex)
      {
        // After Cancel the run ends as cancelled, as before.
        if (!ctoken.IsCancellationRequested)
          error = ex;
      }

      // Setting DialogResult closes the modal window and returns control to ShowDialog in the main
      // window.
      DialogResult = error == null && !ctoken.IsCancellationRequested;
    }

    private void windowsProgress_Loaded(object sender, RoutedEventArgs e)
    {
      Start();
    }

    /// <summary>
    /// Called from the worker thread, so the update is posted to the dispatcher.
    /// </summary>
    public void ChangeProgressBar(int val)
    {
      //change progressBar value in ui context
      this.Dispatcher.InvokeAsync(() => { progressBarExtract.Value = val; });
    }

    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      ctoken.Cancel();
    }

    //extract info
    void Extract()
    {
        extractClass.ExtractFromFile(fname, ChangeProgressBar, ctoken.Token);
    }
  }
}
