/*
 * Tests ExtractEmailsPhoneMbox by writing mbox-style text to a temporary file through Run,
 * extracting from it, and then checking GetEmails, GetPhones and the progress values that were
 * reported. Run records each progress report and can cancel its token at the first one. The cases
 * cover addresses taken from header lines, how phones are reduced to digits and filtered by
 * length, ignored addresses, stopping on cancellation, and a second run replacing the first run's
 * results.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ExtractorEmailPhone;
using Xunit;

public class MboxTests
{
  static List<int> Run(ExtractEmailsPhoneMbox extract, string text, bool cancelAtFirstReport = false)
  {
    string fname = Path.GetTempFileName();
    File.WriteAllText(fname, text);
    var progress = new List<int>();
    var cts = new CancellationTokenSource();
    // The callback records the value before it cancels, so the first report is always kept and the
    // extractor sees the cancellation only after making that report.
    extract.ExtractFromFile(fname, p => { progress.Add(p); if (cancelAtFirstReport) cts.Cancel(); }, cts.Token);
    File.Delete(fname);
    return progress;
  }

  [Fact]
  public void ExtractFromFile_ListsAddressesAndPhonesOfAllMessages()
  {
    var extract = new ExtractEmailsPhoneMbox();
    var progress = Run(extract,
      "From alice@example.com Mon Jan  1 00:00:00 2024\n" +
      "From: Alice <alice@example.com>\n" +
      "To: bob@example.org\n" +
      "\n" +
      "Call me at +1 (555) 010-2000.\n" +
      "\n" +
      "From bob@example.org Tue Jan  2 00:00:00 2024\n" +
      "Return-path: <carol@example.net>\n" +
      "From: bob@example.org\n" +
      "\n" +
      "Office: +44 20 7946 0958\n");

    // Alice and Bob each appear on several lines but are listed once, and Carol comes only from
    // the Return-path header.
    Assert.Equal(new[] { "alice@example.com", "bob@example.org", "carol@example.net" }, extract.GetEmails());
    // Only digits are kept, so "+1 (555) 010-2000" becomes 15550102000.
    Assert.Equal(new[] { "15550102000", "442079460958" }, extract.GetPhones());
    Assert.All(progress, p => Assert.InRange(p, 0, 100));
    // A run that is not cancelled ends with a report of 100.
    Assert.Equal(100, progress[progress.Count - 1]);
  }

  [Fact]
  public void HeaderLine_GivesOneLowerCasedAddressOnceAndNoPhones()
  {
    var extract = new ExtractEmailsPhoneMbox();
    Run(extract,
      "From: Alice@Example.COM, dave@example.com +15550102000\n" +
      "To: ALICE@example.com\n");

    // From the From line only its first address is taken, in lower case, and the To line adds
    // nothing new; the phone on a header line is not taken.
    Assert.Equal(new[] { "alice@example.com" }, extract.GetEmails());
    Assert.Empty(extract.GetPhones());
  }

  [Fact]
  public void Phones_AreDigitsOnlyAndKeptFrom10To16Digits()
  {
    var extract = new ExtractEmailsPhoneMbox();
    Run(extract,
      "short +1 555 0100, ten +12-345-678-90, sixteen +1234 5678 9012 3456\n" +
      "seventeen +12345678901234567 and no plus 5550102000\n");

    // "+1 555 0100" has 8 digits and is dropped; 10 and 16 digits are kept; 17 digits are dropped;
    // 5550102000 has no leading plus and is not taken.
    Assert.Equal(new[] { "1234567890", "1234567890123456" }, extract.GetPhones());
  }

  [Fact]
  public void GetEmails_LeavesOutIgnoredAddresses()
  {
    var extract = new ExtractEmailsPhoneMbox();
    Run(extract,
      "From: user@host.local\n" +
      "To: image001.png@example.com\n" +
      "Return-path: someone@mail.gmail.com\n" +
      "To: kept@example.com\n");

    Assert.Equal(new[] { "kept@example.com" }, extract.GetEmails());
  }

  [Fact]
  public void CancelledToken_StopsWithoutReporting100()
  {
    var extract = new ExtractEmailsPhoneMbox();
    // Longer than the reader's buffer, so the first report is below 100.
    var progress = Run(extract, "From: first@example.com\n" + new string('\n', 9000) + "To: second@example.com\n", true);

    // Cancelling at the first report ends the run before the second header is read.
    Assert.Equal(new[] { "first@example.com" }, extract.GetEmails());
    Assert.Single(progress);
    Assert.InRange(progress[0], 0, 99);
  }

  [Fact]
  public void SecondRun_ClearsFirstResults()
  {
    var extract = new ExtractEmailsPhoneMbox();
    Run(extract, "From: first@example.com\n+15550102000\n");
    Run(extract, "From: second@example.com\n");

    // The second run's results replace those of the first, including the phone list, which is now
    // empty.
    Assert.Equal(new[] { "second@example.com" }, extract.GetEmails());
    Assert.Empty(extract.GetPhones());
  }
}
