using System.Windows;
using Microsoft.Msagl.Drawing;
using System.Windows.Controls;

namespace RFClassGraph
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
