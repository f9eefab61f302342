/*
 * Lets the window run either extractor the same way: ExtractFromFile fills the results, then
 * GetEmails and GetPhones read them.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ExtractorEmailPhone
{
  //interface for extract functions
  public interface ExtractInterface
  {
    List<string> GetEmails();
    List<string> GetPhones();

    void ExtractFromFile(string fname, Action<int> progress, CancellationToken ctoken);
    
  }
}
