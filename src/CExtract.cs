/*
 * Finds phone numbers written with a leading plus in free text and returns each as digits only,
 * keeping lengths 10 to 16.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ExtractorEmailPhone
{
  public class CExtract
  {
    public List<string> ExtractPhonesFromString(string txt)
    {
      List<string> phoneArray = new List<string>();

      foreach (Match m in rePhone.Matches(txt))
      {
        // For example, "+1 (555) 123-4567" becomes "15551234567", which has 11 digits and is kept.
        string phone = new string(m.Value.Where(c => Char.IsDigit(c)).ToArray());
        //skip short numbers
        if ((phone.Length >= 10) && (phone.Length <= 16))
        {
          phoneArray.Add(phone);
        }
      }

      return phoneArray;
    }

    Regex rePhone = new Regex(@"\+[()\d- ]+", RegexOptions.Compiled);
  }
}
