/*
 * Application class for the configuration tool; it adds nothing to the base WPF application.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace MelvoTraGF.Config
{
    public partial class App : Application
    {
        
        public App()
        {
            
        }

    }
}
