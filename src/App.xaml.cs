using System.Windows;

namespace prcManager {
	public partial class App : Application {
		// Opens the main window on the program's joined models; closing it closes the port.
		private void AppStartup(object sender, StartupEventArgs e) {
			DataManager dm = SerialComms.JoinModels();
			MainWindow window = new MainWindow();
			window.DataContext = dm;
			window.Closed += (s, a) => dm.sc.CloseCommsToPrc();
			window.Show();
		}
	}
}
