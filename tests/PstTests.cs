/*
 * Tests ExtractEmailsPhonePst against a folder tree that is registered in NameSpace.Stores under a
 * fresh path, which AddStore then opens as the store. The tests check that senders and phones are
 * gathered from all three nesting levels, check the progress steps, and check that a cancelled
 * token stops the walk early.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ExtractorEmailPhone;
using Microsoft.Office.Interop.Outlook;
using Xunit;

public class PstTests
{
  // A store of nested folders, put where the Outlook stand-in opens it for the returned path.
  static string PutStore()
  {
    var alice = new MailItem { SenderEmailAddress = "Alice@Example.com", Body = "Call +1 (555) 010-2000" };
    var nested = new MAPIFolder
    {
      Items =
      {
        alice,
        new MailItem { SenderEmailAddress = "Bob@Example.org", Body = "Office +49 30 1234567890" },
      },
    };
    var inbox = new MAPIFolder
    {
      Items =
      {
        new MailItem { Body = "Fax +44 20 7946 0958" },
        new MailItem { SenderEmailAddress = "@example.com", Body = "no phone" },
      },
      Folders = { nested },
    };
    // The root holds Alice's mail a second time and a plain string that is not a MailItem.
    var root = new MAPIFolder { Items = { alice, "a note, not a mail" }, Folders = { inbox } };

    // NameSpace.Stores is static and shared by every test, so a new Guid per call keeps its keys
    // unique; Dictionary.Add throws on a duplicate key.
    string path = "/tmp/" + Guid.NewGuid() + ".pst";
    NameSpace.Stores.Add(path, root);
    return path;
  }

  [Fact]
  public void ExtractFromFile_ListsSendersAndPhonesOfAllFolders()
  {
    var extract = new ExtractEmailsPhonePst();
    var progress = new List<int>();

    extract.ExtractFromFile(PutStore(), progress.Add, CancellationToken.None);

    // Senders keep their case, Alice is listed once, and neither the mail without a sender nor the
    // one from "@example.com" adds an address.
    Assert.Equal(new[] { "Alice@Example.com", "Bob@Example.org" }, extract.GetEmails());
    Assert.Equal(new[] { "15550102000", "442079460958", "49301234567890" }, extract.GetPhones());
    // These values are k*100/6 with the fraction dropped, for k from 0 to 6; for example, 1*100/6
    // gives 16. The store holds six items in all.
    Assert.Equal(new[] { 0, 16, 33, 50, 66, 83, 100 }, progress);
  }

  [Fact]
  public void CancelledToken_StopsTheWalkWithoutReporting100()
  {
    var extract = new ExtractEmailsPhonePst();
    var cts = new CancellationTokenSource();
    var progress = new List<int>();

    extract.ExtractFromFile(PutStore(), p => { progress.Add(p); cts.Cancel(); }, cts.Token);

    // After the report of 0 cancels the token, Alice is still found, but no further report
    // follows.
    Assert.Equal(new[] { "Alice@Example.com" }, extract.GetEmails());
    Assert.Equal(new[] { 0 }, progress);
  }
}
