using System;
using System.IO;

namespace Welvevio.DataRecall.BusinessLayer.Logging
{
    /// <summary>
    /// The class manage the write of log in a file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class LogToFileAttribute: LogAttribute, ILog
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        private string path;
        /// <summary>
        /// Initializes a new instance of the LogToFileAttribute class.
        /// </summary>
        public LogToFileAttribute()
        {
        }

        /// <summary>
        /// Initializes a new instance of the LogToFileAttribute class with specifies the Path.
        /// </summary>
        /// <param name="path"></param>
        public LogToFileAttribute( string path )
        {
            this.path = path;
        }

        /// <summary>
        /// Gets a path where store the log file.
        /// </summary>
        public string LogPath
        {
            get { return path; }
        }

        /// <summary>
        /// Add a message into a log.
        /// </summary>
        /// <param name="message">The message to add.</param>
        /// <param name="type">the type of message.</param>
        public void Log( string message, EntryType type )
        {
            // Only an empty string is rejected here. A null path is not caught by this check.
            if( path == string.Empty )
                throw new ArgumentNullException( "path", "You need define Path until use this method." );

            // A plain file name is taken from the current folder, so its folder name is not empty.
            string fullPath = Path.GetFullPath( path );

            // True when the file is missing or empty, which means the platform header must be
            // written first.
            bool logExists = false;
            if ( File.Exists( fullPath ) )
            {
                using( FileStream stream = File.OpenRead( fullPath ) )
                {
                    // The stream is opened only to read its length, and it is closed before the
                    // append below.
                    logExists = stream.Length == 0;
                }
            }
            else
                logExists = true;

            // Creates the containing folder on first use so that AppendText does not fail.
            if( !Directory.Exists( Path.GetDirectoryName( fullPath ) ) )
                Directory.CreateDirectory( Path.GetDirectoryName( fullPath ) );

            // AppendText creates the file if it does not exist and keeps earlier entries.
            using( StreamWriter writer = File.AppendText( fullPath ) )
            {
                if( logExists )
                    writer.WriteLine( "Platform : {0}, CLR {1}", GetOSVersion(), Environment.Version );
                // The "r" format gives an RFC1123 time stamp. Each entry is preceded by a blank
                // line and followed by another.
                writer.WriteLine( "\r\n{0} entry : {1}\t{2}", type.ToString(), DateTime.Now.ToString( "r" ), message );
                writer.WriteLine();
            }
        }

        private string GetOSVersion()
        {
            OperatingSystem osVersion = Environment.OSVersion;
            // Maps the platform and version numbers to a name. Any combination not listed falls
            // through to "Unknown".
            switch (osVersion.Platform)
            {
                case PlatformID.Win32Windows:
                {
                    // A major version of 4 or higher, with minor 0, 10 or 90, maps to Windows 95,
                    // 98 or Me.
                    if( osVersion.Version.Major >= 4 ) //Windows 95 or 98 or Me
                    {
                        switch (osVersion.Version.Minor)
                        {
                            case 0:
                                return "Windows 95";
                            case 10:
                                return "Windows 98";
                            case 90:
                                return "Windows Me";
                        }
                    }
                    break;
                }
                case PlatformID.Win32NT:
                {
                    switch (osVersion.Version.Major)
                    {
                        case 3:
                            return "Windows NT 3";
                        case 4:
                            if (osVersion.Version.Minor == 0)
                                return "Windows NT 4.0";
                            break;
                        case 5:
                        {
                            if (osVersion.Version.Minor == 0)
                                return "Windows 2000";
                            if (osVersion.Version.Minor == 1)
                                return "Windows XP";
                            break;
                        }
                        // Version 6.0 is Vista. Later minor versions fall through to "Unknown".
                        case 6:
                            if( osVersion.Version.Minor == 0 )
                                return "Windows Vista";
                            break;
                    }
                    break;
                }

                case PlatformID.Win32S:
                    return "Win32S";
            }
            return "Unknown";
        }
    }
}
