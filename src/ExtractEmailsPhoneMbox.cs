/*
 * Reads an mbox file line by line and counts addresses from From, To and Return-path header lines
 * and phone numbers from all other lines, in two dictionaries. ExtractFromFile clears both first,
 * reports percent progress and stops when the token is cancelled. GetEmails and GetPhones then
 * return the keys, and GetEmails leaves out addresses that contain any listed fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;

namespace ExtractorEmailPhone
{
  public class ExtractEmailsPhoneMbox : CExtract, ExtractInterface
  {
    Dictionary<string, int> emails = new Dictionary<string, int>();
    Dictionary<string, int> phones = new Dictionary<string, int>();

    //regular expression for extract email
    Regex reEmail = new Regex(@"(\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\b)", RegexOptions.Compiled);
    //header names to find at the start of a line, in any case
    string[] flagSearch = { "From:", "To:", "Return-path:" };

    void Extract(string line)
    {
      if (string.IsNullOrEmpty(line))
        return;

      foreach (var it in flagSearch)
      {
        // A header line gives only its first address and is never scanned for phones.
        if (line.StartsWith(it, StringComparison.OrdinalIgnoreCase))
        {
          Match match = reEmail.Match(line);
          if (match.Success)
          {
            // Lowercasing makes case variants of an address count as one key.
            string email = match.Groups[1].Value.ToLowerInvariant();
            //add email to dictionary
            int x = 0;
            if (emails.TryGetValue(email, out x))
              emails[email]++;
            else
              emails.Add(email, 1);
          }
          return;
        }
      }

      var FindedPhones = ExtractPhonesFromString(line);
      foreach (var it in FindedPhones)
      {
        int x = 0;
        //add phones to dictionary
        if (phones.TryGetValue(it, out x))
          phones[it]++;
        else
          phones.Add(it, 1);
      }
    }

    public void ExtractFromFile(string fname, Action<int> progress, CancellationToken ctoken)
    {
      emails.Clear();
      phones.Clear();
      using (StreamReader sr = File.OpenText(fname))
      {
        var fileLength = sr.BaseStream.Length;
        int lineIndex = 0;
        while (!ctoken.IsCancellationRequested)
        {
          string line = sr.ReadLine();
          if (line == null)
            break;

          Extract(line);

          // The check uses the value before the increment, so progress is sent at line indexes 0,
          // 1000, 2000 and so on.
          if ((lineIndex++ % 1000) == 0)
          {
            long prog = sr.BaseStream.Position;
            // The reader buffers ahead, so Position can run ahead of the lines handled; 500,000 of
            // 2,000,000 bytes gives 25.
            int val = (int)((prog * 100) / fileLength);
            progress(val);
          }
        }

        if (!ctoken.IsCancellationRequested)
          progress(100);
      }
    }

    public List<string> GetEmails()
    {
      string[] ignoreEmails = { ".local", ".jpg", ".jpeg", ".png", ".gif", ".ico", ".zip", ".xls", ".wmp", ".pdf", "@www", "@mail.gmail" };
      List<string> listEmails = new List<string>();

      foreach (var email in emails.Keys)
      {
        if (!ignoreEmails.Any(s => email.IndexOf(s) != -1))
        {
          //email is not found in trash string => add
          listEmails.Add(email);
        }
      }
      return listEmails;
    }

    public List<string> GetPhones()
    {
      return phones.Keys.ToList();
    }
  }
}
