/*
 * EXAMPLE HOST standing in for the quad client, the program that loads the tiles ("quad content")
 * and is not in the code base. It is the shortest host the tiles need: one window, one tile.
 *
 *   QuadClient.exe <tile.dll> <tile class> <design.xml> <project.xml> [<data folder>]
 *
 * It fills CQuadEnvironment (main window and canvas, layout, user) and sets the callbacks the tiles
 * call: tags live in the host's memory (a registered tag gets its value from
 * <data folder>/tags.txt, lines "<tag id>;<value>"; a written value reaches every handler registered
 * for the tag), broadcasts go to the tile, the tile's user data is kept in
 * <data folder>/userdef-<id>.xml and handed back at the next start, the camera archive <key> is the
 * JPEG files in <data folder>/camarchive/<key>/, the value archive <key> is the lines
 * "<key>;<yyyyMMddHHmmss>;<value>" of <data folder>/archive.txt, zooming resizes the tile's canvas.
 * There is no home server behind it: message archives answer with no entries. Then it creates the
 * tile, as the client does, and calls init, onDesignData, onProjectData, onUserDefData, run and
 * show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using dalnetix;
using dalnetix.UI.Panel;

namespace QuadClient
{
    public sealed class HostWindow : Window
    {
        private const int TileId = 1;
        private const double TileWidth = 507;
        private const double TileHeight = 313;
        private const string ArchiveTimeFormat = "yyyyMMddHHmmss";

        private readonly Dictionary<int, List<CQuadEnvironment.DelegateOnTagChanged>> tagHandlers = new Dictionary<int, List<CQuadEnvironment.DelegateOnTagChanged>>();
        private readonly Dictionary<int, string> tagValues = new Dictionary<int, string>();
        private readonly Canvas mainCanvas = new Canvas { Background = Brushes.Black };
        private readonly Canvas tileCanvas = new Canvas { Width = TileWidth, Height = TileHeight };
        private readonly string dataFolder;
        private IQuadContent tile;

        public HostWindow(string[] args)
        {
            Title = "Quad client (example host)";
            Width = 1024;
            Height = 640;
            Content = mainCanvas;
            mainCanvas.Children.Add(tileCanvas);
            dataFolder = args.Length > 4 ? args[4] : Path.Combine(Path.GetTempPath(), "quadclient");
            Directory.CreateDirectory(dataFolder);
            foreach (var fields in DataLines("tags.txt")) tagValues[int.Parse(fields[0], CultureInfo.InvariantCulture)] = fields[1];

            SetUpEnvironment();
            Loaded += (sender, e) => StartTile(args[0], args[1], File.ReadAllBytes(args[2]), File.ReadAllBytes(args[3]));
            Closed += (sender, e) => { if (tile != null) tile.onHaltPlugin(); };
        }

        private void SetUpEnvironment()
        {
            var environment = CQuadEnvironment._item;
            environment.mainWindow = this;
            environment.mainCanvas = mainCanvas;
            environment.quadFullScaleCanvas = mainCanvas;
            environment.scaleWidth = 1;
            environment.scaleHeight = 1;
            environment.currentUser = Environment.UserName;
            environment.hsIPAddress = "127.0.0.1";

            environment.cbRegisterTag = RegisterTag;
            environment.cbReleaseTag = (id, handler) => Handlers(id).Remove(handler);
            environment.cbWriteTagNum = (id, value) => TagChanged(id, value, null);
            environment.cbToggleTagNum = (id, value) => TagChanged(id, value, null);
            environment.cbWriteTagText = (id, text) => TagChanged(id, 0, text);
            environment.cbSendBroadcast = (key, value) => { if (tile != null) tile.onBroadcast(key, value); };
            environment.cbUploadUserDef = (id, data) => File.WriteAllBytes(UserDataFile(id), data);
            environment.cbGetArchiv = GetArchiv;
            environment.cbGetMsgArchiv = (key, count, onComplete) => onComplete(key, new string[0], new string[0]);
            environment.cbGetCamArchiv = GetCamArchiv;
            environment.cbBuildCamArchivPicUrl = (key, picture) => new Uri(CamArchivPictures(key).ElementAtOrDefault(picture) ?? Path.Combine(CamArchivFolder(key), "missing.jpg"));
            environment.cbOnTopAndClearPopups = (instance, pos) => environment.clearPopups();
            environment.cbOnTopEnqueue = (instance, priority, lease, pos) => { };
            environment.cbShowRoomPanelByName = (instance, name) => { };
            environment.cbShowRoomPanelByID = (instance, id) => { };
            environment.cbZoom = new Dictionary<Mode, Action<FrameworkElement, Panel, ZoomActions>>
            {
                { Mode.Full, (control, parent, actions) => Zoom(control, mainCanvas.ActualWidth, mainCanvas.ActualHeight) },
                { Mode.Half, (control, parent, actions) => Zoom(control, TileWidth, TileHeight) }
            };
        }

        /// <summary>
        /// Creates the tile from its assembly, as the client does, and starts it.
        /// </summary>
        private void StartTile(string assemblyPath, string className, byte[] design, byte[] project)
        {
            Type type = Assembly.LoadFrom(assemblyPath).GetType(className, true);
            tile = (IQuadContent)Activator.CreateInstance(type, true);
            tile.init(TileId, Path.GetFileNameWithoutExtension(assemblyPath) + ".title");
            tile.onDesignData(design);
            tile.onProjectData(project);
            string userData = UserDataFile(TileId);
            tile.onUserDefData(File.Exists(userData) ? File.ReadAllBytes(userData) : new byte[0]);
            var themeable = tile as IThemeable;
            if (themeable != null) themeable.OnThemeChanged(ThemeMode.Dark);
            tile.run(tileCanvas);
            tile.show(0);
        }

        private List<CQuadEnvironment.DelegateOnTagChanged> Handlers(int id)
        {
            List<CQuadEnvironment.DelegateOnTagChanged> handlers;
            if (!tagHandlers.TryGetValue(id, out handlers)) tagHandlers[id] = handlers = new List<CQuadEnvironment.DelegateOnTagChanged>();
            return handlers;
        }

        /// <summary>
        /// Registers the handler and hands it the tag's value from tags.txt, if the file gives one.
        /// </summary>
        private void RegisterTag(int id, CQuadEnvironment.DelegateOnTagChanged handler)
        {
            Handlers(id).Add(handler);
            string value;
            if (!tagValues.TryGetValue(id, out value)) return;
            double number;
            double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            handler(id, number, value);
        }

        private void TagChanged(int id, double value, string text)
        {
            foreach (var handler in Handlers(id).ToArray()) handler(id, value, text);
        }

        private string UserDataFile(int id)
        {
            return Path.Combine(dataFolder, "userdef-" + id + ".xml");
        }

        private string CamArchivFolder(int key)
        {
            return Path.Combine(dataFolder, "camarchive", key.ToString(CultureInfo.InvariantCulture));
        }

        private List<string> CamArchivPictures(int key)
        {
            string folder = CamArchivFolder(key);
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.jpg").OrderBy(f => f).ToList() : new List<string>();
        }

        /// <summary>
        /// The pictures of the archive, oldest first: their times and their numbers.
        /// </summary>
        private void GetCamArchiv(int key, CQuadEnvironment.DelegateCamArchivComplete onComplete)
        {
            var pictures = CamArchivPictures(key);
            onComplete(key,
                pictures.Select(f => File.GetLastWriteTime(f).ToString(ArchiveTimeFormat, CultureInfo.InvariantCulture)).ToArray(),
                pictures.Select((f, i) => i.ToString(CultureInfo.InvariantCulture)).ToArray());
        }

        /// <summary>
        /// The value archive: for each key, the entries of archive.txt counted, summed and bounded per
        /// block of blockSize seconds from start (blocks without entries count 0).
        /// </summary>
        private void GetArchiv(DateTime start, int blockSize, int blockCount, int[] keys, int[] prec, CQuadEnvironment.DelegateArchivItemComplete onItemComplete, CQuadEnvironment.DelegateArchivComplete onComplete)
        {
            var entries = DataLines("archive.txt").ToList();
            foreach (int key in keys)
            {
                var count = new int[blockCount];
                double[] sum = new double[blockCount], min = new double[blockCount], max = new double[blockCount];
                foreach (var fields in entries.Where(f => int.Parse(f[0], CultureInfo.InvariantCulture) == key))
                {
                    double seconds = (DateTime.ParseExact(fields[1], ArchiveTimeFormat, CultureInfo.InvariantCulture) - start).TotalSeconds;
                    int block = (int)Math.Floor(seconds / blockSize);
                    if (block < 0 || block >= blockCount) continue;
                    double value = double.Parse(fields[2], CultureInfo.InvariantCulture);
                    min[block] = count[block] == 0 ? value : Math.Min(min[block], value);
                    max[block] = count[block] == 0 ? value : Math.Max(max[block], value);
                    sum[block] += value;
                    count[block]++;
                }
                onItemComplete(key, count, sum, min, max);
            }
            onComplete();
        }

        /// <summary>
        /// The fields (split at ';') of each line of a file in the data folder; none when there is no file.
        /// </summary>
        private IEnumerable<string[]> DataLines(string name)
        {
            string file = Path.Combine(dataFolder, name);
            if (!File.Exists(file)) return Enumerable.Empty<string[]>();
            return File.ReadAllLines(file).Where(line => line.Trim().Length > 0).Select(line => line.Split(';'));
        }

        private static void Zoom(FrameworkElement control, double width, double height)
        {
            if (control == null) return;
            control.Width = width;
            control.Height = height;
        }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: QuadClient.exe <tile.dll> <tile class> <design.xml> <project.xml> [<data folder>]");
                return 1;
            }
            new Application().Run(new HostWindow(args));
            return 0;
        }
    }
}
