using System.Windows;

namespace Resetdefault
{
    public partial class App : Application
    {
    }
}
