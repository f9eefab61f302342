using System.Windows;

namespace ExtractorEmailPhone
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
  }
}
