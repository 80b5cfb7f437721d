using System.Windows.Controls;
using Selsatia.Common.L10N;

namespace dalnetix
{
    /// <summary>
    /// A tile ("quad content") of the quad client. The client creates it, calls init, hands in the
    /// design data, the project data and the user data, then calls run with the tile's canvas and
    /// show with the position to display; clear and onHaltPlugin stop it.
    /// </summary>
    public interface IQuadContent
    {
        int _id { get; set; }
        string _title { get; set; }

        void init(int _id, string _title);
        void onDesignData(byte[] _data);
        void onProjectData(byte[] _data);
        void onUserDefData(byte[] _data);
        void run(Canvas _display);
        void show(int _pos);
        void clear();
        void onHaltPlugin();
        void onSetConfigState(bool _state);
        void onBroadcast(string _msg, string _value);
        void onAbortAction();
    }

    /// <summary>
    /// A tile that follows the client's language: the client calls OnCultureChanged when the user
    /// picks another culture.
    /// </summary>
    public interface ILocalizableQuadContent : IQuadContent
    {
        void OnCultureChanged(CultureEventArgs args);
    }

    /// <summary>
    /// A tile that can be shown across the whole screen and back.
    /// </summary>
    public interface IFullExtendableQuadContent
    {
        void OnFullScreenMode();
        void OnHalfScreenMode();
    }

    /// <summary>
    /// Colour scheme of the client. Both spellings stand for the same two schemes.
    /// </summary>
    public enum ThemeMode
    {
        dark = 0,
        light = 1,
        Dark = dark,
        Light = light
    }

    /// <summary>
    /// A tile that follows the client's colour scheme.
    /// </summary>
    public interface IThemeable
    {
        void OnThemeChanged(ThemeMode mode);
    }

    /// <summary>
    /// Kind of client the tiles run in.
    /// </summary>
    public enum clientType
    {
        WPF_ClientDefault = 0,
        NATIVE = 1
    }

    /// <summary>
    /// A control whose texts are translated again when the culture changes.
    /// </summary>
    public interface ILocalizable
    {
        void Localize();
    }
}
