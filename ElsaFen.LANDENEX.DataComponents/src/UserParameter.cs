using System.Xml.Linq;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Login settings of the installation, kept as XML in the system parameter named ParamKey.
    /// </summary>
    public class UserParameter
    {
        private const string RootName = "UserParameter";

        public UserParameter()
        {
            this.ParamKey = RootName;
        }

        /// <summary>
        /// Key of the system parameter row that holds the settings.
        /// </summary>
        public string ParamKey { get; private set; }

        public bool AuthenticationRequired { get; set; }

        public bool AutoLogOff { get; set; }

        public int LogOffMins { get; set; }

        public int NumberOfAttempts { get; set; }

        public XElement WriteToXml()
        {
            return new XElement(
                RootName,
                new XElement("AuthenticationRequired", this.AuthenticationRequired),
                new XElement("AutoLogOff", this.AutoLogOff),
                new XElement("LogOffMins", this.LogOffMins),
                new XElement("NumberOfAttempts", this.NumberOfAttempts));
        }

        /// <summary>
        /// Settings read from the XML written by <see cref="WriteToXml"/>; a missing element keeps
        /// its default.
        /// </summary>
        public static UserParameter ReadFromXml(string xml)
        {
            var root = XElement.Parse(xml);
            var parameter = new UserParameter();
            var element = root.Element("AuthenticationRequired");
            if (element != null)
            {
                parameter.AuthenticationRequired = (bool)element;
            }

            element = root.Element("AutoLogOff");
            if (element != null)
            {
                parameter.AutoLogOff = (bool)element;
            }

            element = root.Element("LogOffMins");
            if (element != null)
            {
                parameter.LogOffMins = (int)element;
            }

            element = root.Element("NumberOfAttempts");
            if (element != null)
            {
                parameter.NumberOfAttempts = (int)element;
            }

            return parameter;
        }
    }
}
