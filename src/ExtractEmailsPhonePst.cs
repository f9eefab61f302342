using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Office.Interop.Outlook;

namespace ExtractorEmailPhone
{
  /// <summary>
  /// Opens the file through Outlook automation, so Outlook must be installed and able to log on.
  /// </summary>
  public class ExtractEmailsPhonePst : CExtract, ExtractInterface
  {
    public Dictionary<string, int> emails = new Dictionary<string, int>();
    public Dictionary<string, int> phones = new Dictionary<string, int>();

    int totalItems, currentItem;
    Action<int> progress;
    CancellationToken ctoken;

    public void ExtractFromFile(string fname, Action<int> progress, CancellationToken ctoken)
    {
      emails.Clear();
      phones.Clear();

      // Kept in fields because the recursive folder walk reads them.
      this.ctoken = ctoken;
      currentItem = 0;
      this.progress = progress;

      Application oApp = new Application();

      /* The GetNamespace method returns a NameSpace object that represents the MAPI namespace. */
      var session = oApp.GetNamespace("MAPI");

      /* select OUTLOOK profile, switch false to show profile selection dialog */
      session.Session.Logon("outlook", "", false, true);
      // Adds the file as a store in the open profile; it is removed again after the walk.
      session.Session.AddStore(fname);

      // I Know that only 1 PST is added so this works.
      MAPIFolder pstRoot = session.Session.Folders.GetLast();

      // Counted up front so per-item progress is a share of all items in every folder.
      totalItems = CountAllItemsInFolder(pstRoot);

      if (pstRoot == null)
      {
        return;
      }

      Iterate(pstRoot);
      session.Session.RemoveStore(pstRoot);

      if (!ctoken.IsCancellationRequested)
        progress(100);
    }

    /// <summary>
    /// Recursive total of items in this folder and all subfolders.
    /// </summary>
    int CountAllItemsInFolder(MAPIFolder folder)
    {
      int count = folder.Items.Count;
      foreach (MAPIFolder fld in folder.Folders)
      {
        count += CountAllItemsInFolder(fld);
      }
      return count;
    }

    void Iterate(MAPIFolder RootFolder)
    {
      // Iterate through the items.
      Extract(RootFolder);

      //Iterate through folders
      foreach (MAPIFolder fld in RootFolder.Folders)
      {
        if (ctoken.IsCancellationRequested)
          break;
        Iterate(fld);
      }
    }

    void Extract(MAPIFolder Folder)
    {
      Microsoft.Office.Interop.Outlook.Items items = Folder.Items;

      // Check for items in folder.
      foreach (object it in items)
      {
        if (ctoken.IsCancellationRequested)
          break;

        if (it is Microsoft.Office.Interop.Outlook.MailItem)
        {
          Microsoft.Office.Interop.Outlook.MailItem mail = it as Microsoft.Office.Interop.Outlook.MailItem;
          string body = mail.Body;
          string sender = mail.SenderEmailAddress;

          // Only a value with '@' after its first character is counted; sender values are stored
          // as returned, without lower-casing.
          if (!string.IsNullOrEmpty(sender) && sender.IndexOf('@') > 0)
          {
            int x = 0;
            //add email to emails dictionary
            if (emails.TryGetValue(sender, out x))
              emails[sender]++;
            else
              emails.Add(sender, 1);
          }
          if (!string.IsNullOrEmpty(body))
          {
            var FindedPhones = ExtractPhonesFromString(body);
            foreach(var phone in FindedPhones)
            {
              int x = 0;
              //add phones to dictionary
              if (phones.TryGetValue(phone, out x))
                phones[phone]++;
              else
                phones.Add(phone, 1);
            }
          }
        }

        // Counts every item, mail or not, so the value matches the total from
        // CountAllItemsInFolder; for example, item 49 of 200 gives 24.
        progress((currentItem++ * 100) / totalItems);
      }
    }

    public List<string> GetEmails()
    {
      return emails.Keys.ToList();
    }

    public List<string> GetPhones()
    {
      return phones.Keys.ToList();
    }
  }
}
