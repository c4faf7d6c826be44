/*
 * Per-user settings stored as XML: the user ID, window position, last upload time, polling and
 * time-window options, upload and completed folders, and the connection details under NaccsInfo.
 * UserConfig.CreateInstance loads the file once into a shared instance and falls back to defaults
 * when the file is missing or unreadable; Save writes that same instance back.
 * FormLocationConvert, IsFolderInputError and IsUploadTime are marked XmlIgnore and are recomputed
 * from the stored values on each read. ApplicationUpload holds the upload extension list and
 * limits that ApplicationConfig embeds.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing;
using dmsgw.Utils;
using System.IO;
using System.Security.Cryptography;

namespace dmsgw.Config
{
	public class UserFolder
	{
		private string _UploadFolder = String.Empty;
		private string _ComplitedFolder = String.Empty;

		[XmlElement(ElementName = "UploadFolder")]
		public string UploadFolder
		{
			// Trailing backslashes are stripped on every read, so "D:\out\" comes back as "D:\out"
			// and later Path.Combine calls see one form. The completed folder's XML element keeps
			// the ComplitedFolder spelling.
			get{ return _UploadFolder.TrimEnd('\\'); }
			set{ _UploadFolder = value; }
		}

		[XmlElement(ElementName = "ComplitedFolder")]
		public string CompletedFolder
		{
			get{ return _ComplitedFolder.TrimEnd('\\'); }
			set{ _ComplitedFolder = value; }
		}
	}

	public class UserAction
	{
		private int _Interval = (int)5;
		/// <summary>
		/// Defaults used when the file omits an element. The 8:00 to 22:00 window applies only when
		/// Timezone is true, and the sweeper keeps completed folders for 31 days and logs for 14
		/// days.
		/// </summary>
		private bool _Timezone = default(bool);
		private string _Timestart = "8:00";
		private string _Timeend = "22:00";
		private int _ComplitedSaveSpan = (int)31;
		private int _LogSaveSpan = (int)14;
		private UserFolder _UserFolder = new UserFolder();
		private UserPDFSplit _PDFSplit = new UserPDFSplit();

		[XmlElement(ElementName = "Interval")]
		public int Interval
		{
			get{ return _Interval; }
			set{ _Interval = value; }
		}

		[XmlElement(ElementName = "Timezone")]
		public bool Timezone
		{
			get{ return _Timezone; }
			set{ _Timezone = value; }
		}

		[XmlElement(ElementName = "Timestart")]
		public string Timestart
		{
			get{ return _Timestart; }
			set{ _Timestart = value; }
		}

		[XmlElement(ElementName = "Timeend")]
		public string Timeend
		{
			get{ return _Timeend; }
			set{ _Timeend = value; }
		}

		[XmlElement(ElementName = "ComplitedSaveSpan")]
		public int CompletedSaveSpan
		{
			get{ return _ComplitedSaveSpan; }
			set{ _ComplitedSaveSpan = value; }
		}

		[XmlElement(ElementName = "LogSaveSpan")]
		public int LogSaveSpan
		{
			get{ return _LogSaveSpan; }
			set{ _LogSaveSpan = value; }
		}

		[XmlElement(ElementName = "UserFolder")]
		public UserFolder UserFolder
		{
			get{ return _UserFolder; }
			set{ _UserFolder = value; }
		}

		[XmlElement(ElementName = "PDFSplit")]
		public UserPDFSplit PDFSplit
		{
			get { return _PDFSplit; }
			set { _PDFSplit = value; }
		}
    }

    public class UserConfig
    {
        private static UserConfig _Instance;

        /// <summary>
        /// Any exception while reading or parsing the file is caught and replaced by defaults. A
        /// file that cannot be read therefore yields a default configuration, and the next Save
        /// overwrites the file with it.
        /// </summary>
        public static UserConfig CreateInstance()
        {
            if (_Instance == null)
            {
                var fileName = PathConfig.CreateInstance().UserConfigFile;
                if(File.Exists(fileName))
                {
                    
                    try
                    {
                        _Instance = XmlUtil.LoadFromFile<UserConfig>(fileName);
                    }
                    catch
                    {
                        _Instance = new UserConfig();
                    }
                }
                else
                {
                    _Instance = new UserConfig();
                }
            }
            return _Instance;
        }

        /// <summary>
        /// Writes whatever instance is cached, creating a default one first if CreateInstance was
        /// never called. Password is XmlIgnore and is never written.
        /// </summary>
        public static void Save()
        {
            if (_Instance == null)
                _Instance = new UserConfig();

            var fileName = PathConfig.CreateInstance().UserConfigFile;
            XmlUtil.SaveAsFile(fileName, _Instance);
        }

        private string _UserID = String.Empty;
        private string _FormLocation = "0,0";
        private string _LastUploadTime = string.Empty;
        private UserAction _UserAction = new UserAction();
        private UserNaccs _UserNaccs = new UserNaccs();
        
        [XmlElement(ElementName = "UserID")]
        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        [XmlIgnore]
        public string Password { get; set; }

        [XmlElement(ElementName = "FormLocation")]
        public string FormLocation
        {
            get { return _FormLocation; }
            set { _FormLocation = value; }
        }

        /// <summary>
        /// Parses the stored "x,y" text, so "120,45" becomes Point(120, 45), and a value without a
        /// comma gives (0, 0). Every part goes through int.Parse, so non-numeric text throws, and
        /// any parts after the second are parsed but unused.
        /// </summary>
        [XmlIgnore]
        public Point FormLocationConvert
        {
            get
            {
                string[] vals = FormLocation.Split(',');
                if (vals.Length > 1)
                {
                    int[] i = vals.Select(int.Parse).ToArray();
                    return new Point(i[0], i[1]);
                }
                else
                    return new Point(0, 0);
            }
            set
            {
                FormLocation = String.Format(String.Format("{0},{1}", value.X, value.Y));
            }
        }

        [XmlIgnore]
        public bool IsFolderInputError
        {
            // True when either folder is empty or does not exist on disk.
            get
            {
                return String.IsNullOrEmpty(ActionInfo.UserFolder.UploadFolder) ||
                    !Directory.Exists(ActionInfo.UserFolder.UploadFolder) ||
                    String.IsNullOrEmpty(ActionInfo.UserFolder.CompletedFolder) ||
                    !Directory.Exists(ActionInfo.UserFolder.CompletedFolder);
            }
        }

        [XmlElement(ElementName = "LastUploadTime")]
        public string LastUploadTime
        {
            get{ return _LastUploadTime; }
            set{ _LastUploadTime = value; }
        }

        [XmlElement(ElementName = "ActionInfo")]
        public UserAction ActionInfo
        {
            get{ return _UserAction; }
            set{ _UserAction = value; }
        }

        [XmlElement(ElementName = "NaccsInfo")]
        public UserNaccs NaccsInfo
        {
            get { return _UserNaccs; }
            set { _UserNaccs = value; }
        }

        /// <summary>
        /// Without the Timezone option, every moment counts as upload time. Otherwise both times
        /// are parsed as times on today's date; "24:00" becomes tomorrow 0:00, and text that fails
        /// to parse leaves DateTime.MinValue. A window such as 22:00 to 6:00 (start &gt; end) spans
        /// midnight: at 23:00 the end moves to tomorrow 6:00, and at 3:00 the start moves back to
        /// yesterday 22:00, so both cases return true. The end time is exclusive.
        /// </summary>
        [XmlIgnore]
        public bool IsUploadTime
        {
            get
            {
                bool ret = false;
                if(ActionInfo.Timezone)
                {
                    DateTime now = DateTime.Now;

                    DateTime start, end;

                    DateTime.TryParse(ActionInfo.Timestart, out start);
                    if (ActionInfo.Timeend == "24:00")
                    {
                        DateTime.TryParse("0:00", out end);
                        end = end.AddDays(1);
                    }
                    else
                        DateTime.TryParse(ActionInfo.Timeend, out end);

                    if (start > end)
                    {
                        if (start >= now)
                            start = start.AddDays(-1);
                        else
                            end = end.AddDays(1);
                    }
                    
                    ret = (start <= now && now < end);
                }
                else
                {
                    ret = true;
                }
                return ret;
            }
        }
    }


	public class ApplicationUpload
	{
		/// <summary>
		/// Comma-separated list read by ApplicationConfig.ExistExt, which trims each entry and
		/// compares it without regard to case.
		/// </summary>
		private string _UploadExt =
            "bmp,csv,doc,docx,gif,htm,html,jet,jpe,jpeg,jpg,jtd,pdf,png,ppt,pptx,rtf,tif,tiff,txt,xls,xlsx,xml";
		private int _UploadFileLimit = 10;
		private int _UploadSizeLimit = 10;

		[XmlElement(ElementName = "UploadExt")]
		public string UploadExt
		{
			get{ return _UploadExt; }
			set{ _UploadExt = value; }
		}

		[XmlElement(ElementName = "UploadFileLimit")]
        public int UploadFileLimit
		{
			get{ return _UploadFileLimit; }
			set{ _UploadFileLimit = value; }
		}

		/// <summary>
		/// Converted to bytes by ApplicationConfig.UploadSizeLimitByte.
		/// </summary>
		[XmlElement(ElementName = "UploadSizeLimit")]
		public int UploadSizeLimit
		{
			get{ return _UploadSizeLimit; }
			set{ _UploadSizeLimit = value; }
		}
    }
}
