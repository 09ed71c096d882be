/*
 * Keeps a fixed in-memory table of countries, each with a display name, a short name and a dialing
 * code string, and answers lookups against it. The constructor fills the table once per instance
 * in a set order, and that order decides which entry wins when a lookup matches more than one.
 * GetCountryCode matches on either the name or the short name, ignoring case, and falls back to a
 * constant code when nothing matches. GetCountries and GetCountriesFull turn the same table, in
 * the same order, into tuples for display or selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mono.EvmeTia.Core.Utilities
{
    internal class CountryCodesUtils
    {
        /// <summary>
        /// Entry table in insertion order. It is readonly, so only the constructor assigns it, and
        /// every method reads the same list for the life of the instance; nothing here adds to it
        /// or removes from it after construction.
        /// </summary>
        private readonly List<CountryCode> countryCodes;
        
        /// <summary>
        /// Returns the Code of the first entry whose Name equals countryName or whose ShortName
        /// equals countryShortName, compared case-insensitively under the current culture. The OR
        /// is tested entry by entry, so the earlier entry wins even when the other argument names a
        /// later one: ("RU", "Belarus") returns "375", because Belarus is added before Russian
        /// Federation.
        /// </summary>
        public string GetCountryCode(string countryShortName, string countryName)
        {
            // Null arguments become the empty string, and no entry has an empty Name or ShortName,
            // so a null or empty argument never matches and the other argument alone decides.
            // Example: (null, "germany") finds the "Germany" row and returns "49", and ("de",
            // null) finds the same row by its short name.
            var result = countryCodes.FirstOrDefault(cc => string.Compare(cc.Name, countryName ?? string.Empty, true) == 0 || string.Compare(cc.ShortName, countryShortName ?? string.Empty, true) == 0);
            if (result != null)
                return result.Code;
            // Fallback when neither argument matches any entry, e.g. ("XX", "Nowhere"). It is the
            // same string stored for the "Belarus" entry, so a caller cannot tell a miss from a
            // real match on that row.
            return "375";
        }

        /// <summary>
        /// Builds a new list on every call, pairing Name (Item1) with Code (Item2) in table order.
        /// Names are not unique, so "Dominican Republic" appears three times with different codes.
        /// Codes repeat as well, e.g. "44" for Guernsey, Isle of Man, Jersey and United Kingdom.
        /// </summary>
        public List<Tuple<string, string>> GetCountries()
        {
            return countryCodes.Select(cc => new Tuple<string, string>(cc.Name, cc.Code)).ToList();
        }

        /// <summary>
        /// Same projection as GetCountries with ShortName added in the middle: Item1 is Name, Item2
        /// is ShortName, Item3 is Code. ShortName is what tells apart rows that share a name, such
        /// as the three Dominican Republic rows "DO1", "DO2" and "DO3".
        /// </summary>
        public List<Tuple<string, string, string>> GetCountriesFull()
        {
            return countryCodes.Select(cc => Tuple.Create(cc.Name, cc.ShortName, cc.Code)).ToList();
        }

        /// <summary>
        /// Adds 251 entries to a local list and assigns the field only after the last Add. Each
        /// argument triple is (Name, ShortName, Code), which is the order the lookup and the
        /// projections read back.
        /// </summary>
        public CountryCodesUtils()
        {
            var codes = new List<CountryCode>();
            // The entries are mostly alphabetical by name, but the order written here is what
            // FirstOrDefault walks and what both list methods return. Callers that need sorted
            // output must sort it themselves.
            codes.Add(new CountryCode("Afghanistan","AF","93"));
            codes.Add(new CountryCode("Albania","AL","355"));
            codes.Add(new CountryCode("Algeria","DZ","213"));
            // Codes are plain strings returned exactly as stored, including the hyphen in values
            // such as "1-684". Nothing in this class strips or normalizes them.
            codes.Add(new CountryCode("American Samoa","AS","1-684"));
            codes.Add(new CountryCode("Andorra","AD","376"));
            codes.Add(new CountryCode("Angola","AO","244"));
            codes.Add(new CountryCode("Anguilla","AI","1-264"));
            codes.Add(new CountryCode("Antarctica","AQ","672"));
            codes.Add(new CountryCode("Antigua and Barbuda","AG","1-268"));
            codes.Add(new CountryCode("Argentina","AR","54"));
            codes.Add(new CountryCode("Armenia","AM","374"));
            codes.Add(new CountryCode("Aruba","AW","297"));
            codes.Add(new CountryCode("Australia","AU","61"));
            codes.Add(new CountryCode("Austria","AT","43"));
            codes.Add(new CountryCode("Azerbaijan","AZ","994"));
            codes.Add(new CountryCode("Bahamas","BS","1-242"));
            codes.Add(new CountryCode("Bahrain","BH","973"));
            codes.Add(new CountryCode("Bangladesh","BD","880"));
            codes.Add(new CountryCode("Barbados","BB","1-246"));
            // This row's code is the same string GetCountryCode returns when no entry matches.
            codes.Add(new CountryCode("Belarus","BY","375"));
            codes.Add(new CountryCode("Belgium","BE","32"));
            codes.Add(new CountryCode("Belize","BZ","501"));
            codes.Add(new CountryCode("Benin","BJ","229"));
            codes.Add(new CountryCode("Bermuda","BM","1-441"));
            codes.Add(new CountryCode("Bhutan","BT","975"));
            codes.Add(new CountryCode("Bolivia, Plurinational State of","BO","591"));
            codes.Add(new CountryCode("Bonaire, Sint Eustatius and Saba","BQ","599"));
            codes.Add(new CountryCode("Bosnia and Herzegovina","BA","387"));
            codes.Add(new CountryCode("Botswana","BW","267"));
            codes.Add(new CountryCode("Bouvet Island","BV","47"));
            codes.Add(new CountryCode("Brazil","BR","55"));
            codes.Add(new CountryCode("British Indian Ocean Territory","IO","246"));
            codes.Add(new CountryCode("Brunei Darussalam","BN","673"));
            codes.Add(new CountryCode("Bulgaria","BG","359"));
            codes.Add(new CountryCode("Burkina Faso","BF","226"));
            codes.Add(new CountryCode("Burundi","BI","257"));
            codes.Add(new CountryCode("Cambodia","KH","855"));
            codes.Add(new CountryCode("Cameroon","CM","237"));
            // Canada, Puerto Rico and United States all store "1". A lookup for any of them
            // returns "1", and the list methods show "1" three times.
            codes.Add(new CountryCode("Canada","CA","1"));
            codes.Add(new CountryCode("Cape Verde","CV","238"));
            codes.Add(new CountryCode("Cayman Islands","KY","1-345"));
            codes.Add(new CountryCode("Central African Republic","CF","236"));
            codes.Add(new CountryCode("Chad","TD","235"));
            codes.Add(new CountryCode("Chile","CL","56"));
            codes.Add(new CountryCode("China","CN","86"));
            // Shares "61" with Australia and Cocos (Keeling) Islands. Only the code is returned,
            // so a match on any of the three rows gives the same result.
            codes.Add(new CountryCode("Christmas Island","CX","61"));
            codes.Add(new CountryCode("Cocos (Keeling) Islands","CC","61"));
            codes.Add(new CountryCode("Colombia","CO","57"));
            codes.Add(new CountryCode("Comoros","KM","269"));
            codes.Add(new CountryCode("Congo","CG","242"));
            codes.Add(new CountryCode("Congo, the Democratic Republic of the","CD","243"));
            codes.Add(new CountryCode("Cook Islands","CK","682"));
            codes.Add(new CountryCode("Costa Rica","CR","506"));
            codes.Add(new CountryCode("Croatia","HR","385"));
            codes.Add(new CountryCode("Cuba","CU","53"));
            // The name contains a non-ASCII letter. The comparison ignores case but not accents,
            // so "curaçao" matches this row while "Curacao" does not; the same applies to Côte
            // d'Ivoire, Réunion, Saint Barthélemy and Åland Islands.
            codes.Add(new CountryCode("Curaçao","CW","599"));
            codes.Add(new CountryCode("Cyprus","CY","357"));
            codes.Add(new CountryCode("Czech Republic","CZ","420"));
            codes.Add(new CountryCode("Côte d'Ivoire","CI","225"));
            codes.Add(new CountryCode("Denmark","DK","45"));
            codes.Add(new CountryCode("Djibouti","DJ","253"));
            codes.Add(new CountryCode("Dominica","DM","1-767"));
            // Three rows share the Name "Dominican Republic". A lookup by that name returns the
            // first row's code, "1-809", and the other two rows can be reached only through their
            // short names, "DO2" and "DO3".
            codes.Add(new CountryCode("Dominican Republic","DO1","1-809"));
            codes.Add(new CountryCode("Dominican Republic","DO2","1-829"));
            codes.Add(new CountryCode("Dominican Republic","DO3","1-849"));
            codes.Add(new CountryCode("Ecuador","EC","593"));
            codes.Add(new CountryCode("Egypt","EG","20"));
            codes.Add(new CountryCode("El Salvador","SV","503"));
            codes.Add(new CountryCode("Equatorial Guinea","GQ","240"));
            codes.Add(new CountryCode("Eritrea","ER","291"));
            codes.Add(new CountryCode("Estonia","EE","372"));
            codes.Add(new CountryCode("Ethiopia","ET","251"));
            codes.Add(new CountryCode("Falkland Islands (Malvinas)","FK","500"));
            codes.Add(new CountryCode("Faroe Islands","FO","298"));
            codes.Add(new CountryCode("Fiji","FJ","679"));
            codes.Add(new CountryCode("Finland","FI","358"));
            codes.Add(new CountryCode("France","FR","33"));
            codes.Add(new CountryCode("French Guiana","GF","594"));
            codes.Add(new CountryCode("French Polynesia","PF","689"));
            codes.Add(new CountryCode("French Southern Territories","TF","262"));
            codes.Add(new CountryCode("Gabon","GA","241"));
            codes.Add(new CountryCode("Gambia","GM","220"));
            codes.Add(new CountryCode("Georgia","GE","995"));
            codes.Add(new CountryCode("Germany","DE","49"));
            codes.Add(new CountryCode("Ghana","GH","233"));
            codes.Add(new CountryCode("Gibraltar","GI","350"));
            codes.Add(new CountryCode("Greece","GR","30"));
            codes.Add(new CountryCode("Greenland","GL","299"));
            codes.Add(new CountryCode("Grenada","GD","1-473"));
            codes.Add(new CountryCode("Guadeloupe","GP","590"));
            codes.Add(new CountryCode("Guam","GU","1-671"));
            codes.Add(new CountryCode("Guatemala","GT","502"));
            codes.Add(new CountryCode("Guernsey","GG","44"));
            codes.Add(new CountryCode("Guinea","GN","224"));
            codes.Add(new CountryCode("Guinea-Bissau","GW","245"));
            codes.Add(new CountryCode("Guyana","GY","592"));
            codes.Add(new CountryCode("Haiti","HT","509"));
            codes.Add(new CountryCode("Heard Island and McDonald Islands","HM","672"));
            codes.Add(new CountryCode("Holy See (Vatican City State)","VA","39-06"));
            codes.Add(new CountryCode("Honduras","HN","504"));
            codes.Add(new CountryCode("Hong Kong","HK","852"));
            codes.Add(new CountryCode("Hungary","HU","36"));
            codes.Add(new CountryCode("Iceland","IS","354"));
            codes.Add(new CountryCode("India","IN","91"));
            codes.Add(new CountryCode("Indonesia","ID","62"));
            codes.Add(new CountryCode("Iran, Islamic Republic of","IR","98"));
            codes.Add(new CountryCode("Iraq","IQ","964"));
            codes.Add(new CountryCode("Ireland","IE","353"));
            codes.Add(new CountryCode("Isle of Man","IM","44"));
            codes.Add(new CountryCode("Israel","IL","972"));
            codes.Add(new CountryCode("Italy","IT","39"));
            codes.Add(new CountryCode("Jamaica","JM","1-876"));
            codes.Add(new CountryCode("Japan","JP","81"));
            codes.Add(new CountryCode("Jersey","JE","44"));
            codes.Add(new CountryCode("Jordan","JO","962"));
            // ShortName repeats the full name, so this row matches on countryShortName only when
            // that argument is "Kazakhstan" in any case. The Kenya, Kiribati and Macao rows work
            // the same way.
            codes.Add(new CountryCode("Kazakhstan","Kazakhstan","7"));
            codes.Add(new CountryCode("Kenya","Kenya","254"));
            codes.Add(new CountryCode("Kiribati","Kiribati","686"));
            codes.Add(new CountryCode("Korea, Democratic People's Republic of","KP","850"));
            codes.Add(new CountryCode("Korea, Republic of","KR","82"));
            codes.Add(new CountryCode("Kuwait","KW","965"));
            codes.Add(new CountryCode("Kyrgyzstan","KG","996"));
            codes.Add(new CountryCode("Lao People's Democratic Republic","LA","856"));
            codes.Add(new CountryCode("Latvia","LV","371"));
            codes.Add(new CountryCode("Lebanon","LB","961"));
            codes.Add(new CountryCode("Lesotho","LS","266"));
            codes.Add(new CountryCode("Liberia","LR","231"));
            codes.Add(new CountryCode("Libya","LY","218"));
            codes.Add(new CountryCode("Liechtenstein","LI","423"));
            codes.Add(new CountryCode("Lithuania","LT","370"));
            codes.Add(new CountryCode("Luxembourg","LU","352"));
            codes.Add(new CountryCode("Macao","Macao","853"));
            codes.Add(new CountryCode("Macedonia, the Former Yugoslav Republic of","MK","389"));
            codes.Add(new CountryCode("Madagascar","MG","261"));
            codes.Add(new CountryCode("Malawi","MW","265"));
            codes.Add(new CountryCode("Malaysia","MY","60"));
            codes.Add(new CountryCode("Maldives","MV","960"));
            codes.Add(new CountryCode("Mali","ML","223"));
            codes.Add(new CountryCode("Malta","MT","356"));
            codes.Add(new CountryCode("Marshall Islands","MH","692"));
            codes.Add(new CountryCode("Martinique","MQ","596"));
            codes.Add(new CountryCode("Mauritania","MR","222"));
            codes.Add(new CountryCode("Mauritius","MU","230"));
            codes.Add(new CountryCode("Mayotte","YT","262"));
            codes.Add(new CountryCode("Mexico","MX","52"));
            codes.Add(new CountryCode("Micronesia, Federated States of","FM","691"));
            codes.Add(new CountryCode("Moldova, Republic of","MD","373"));
            codes.Add(new CountryCode("Monaco","MC","377"));
            codes.Add(new CountryCode("Mongolia","MN","976"));
            codes.Add(new CountryCode("Montenegro","ME","382"));
            codes.Add(new CountryCode("Montserrat","MS","1-664"));
            codes.Add(new CountryCode("Morocco","MA","212"));
            codes.Add(new CountryCode("Mozambique","MZ","258"));
            codes.Add(new CountryCode("Myanmar","MM","95"));
            codes.Add(new CountryCode("Namibia","NA","264"));
            codes.Add(new CountryCode("Nauru","NR","674"));
            codes.Add(new CountryCode("Nepal","NP","977"));
            codes.Add(new CountryCode("Netherlands","NL","31"));
            codes.Add(new CountryCode("New Caledonia","NC","687"));
            codes.Add(new CountryCode("New Zealand","NZ","64"));
            codes.Add(new CountryCode("Nicaragua","NI","505"));
            codes.Add(new CountryCode("Niger","NE","227"));
            codes.Add(new CountryCode("Nigeria","NG","234"));
            codes.Add(new CountryCode("Niue","NU","683"));
            codes.Add(new CountryCode("Norfolk Island","NF","672"));
            codes.Add(new CountryCode("Northern Mariana Islands","MP","1-670"));
            codes.Add(new CountryCode("Norway","NO","47"));
            codes.Add(new CountryCode("Oman","OM","968"));
            codes.Add(new CountryCode("Pakistan","PK","92"));
            codes.Add(new CountryCode("Palau","PW","680"));
            codes.Add(new CountryCode("Palestine, State of","PS","970"));
            codes.Add(new CountryCode("Panama","PA","507"));
            codes.Add(new CountryCode("Papua New Guinea","PG","675"));
            codes.Add(new CountryCode("Paraguay","PY","595"));
            codes.Add(new CountryCode("Peru","PE","51"));
            codes.Add(new CountryCode("Philippines","PH","63"));
            codes.Add(new CountryCode("Pitcairn","PN","870"));
            codes.Add(new CountryCode("Poland","PL","48"));
            codes.Add(new CountryCode("Portugal","PT","351"));
            codes.Add(new CountryCode("Puerto Rico","PR","1"));
            codes.Add(new CountryCode("Qatar","QA","974"));
            codes.Add(new CountryCode("Romania","RO","40"));
            // Shares "7" with the Kazakhstan row, so a match on either row yields "7".
            codes.Add(new CountryCode("Russian Federation","RU","7"));
            codes.Add(new CountryCode("Rwanda","RW","250"));
            codes.Add(new CountryCode("Réunion","RE","262"));
            codes.Add(new CountryCode("Saint Barthélemy","BL","590"));
            codes.Add(new CountryCode("Saint Helena, Ascension and Tristan da Cunha","SH","290 n"));
            codes.Add(new CountryCode("Saint Kitts and Nevis","KN","1-869"));
            codes.Add(new CountryCode("Saint Lucia","LC","1-758"));
            codes.Add(new CountryCode("Saint Martin (French part)","MF","590"));
            codes.Add(new CountryCode("Saint Pierre and Miquelon","PM","508"));
            codes.Add(new CountryCode("Saint Vincent and the Grenadines","VC","1-784"));
            codes.Add(new CountryCode("Samoa","WS","685"));
            codes.Add(new CountryCode("San Marino","SM","378"));
            codes.Add(new CountryCode("Sao Tome and Principe","ST","239"));
            codes.Add(new CountryCode("Saudi Arabia","SA","966"));
            codes.Add(new CountryCode("Senegal","SN","221"));
            codes.Add(new CountryCode("Serbia","RS","381 p"));
            codes.Add(new CountryCode("Seychelles","SC","248"));
            codes.Add(new CountryCode("Sierra Leone","SL","232"));
            codes.Add(new CountryCode("Singapore","SG","65"));
            codes.Add(new CountryCode("Sint Maarten (Dutch part)","SX","1-721"));
            codes.Add(new CountryCode("Slovakia","SK","421"));
            codes.Add(new CountryCode("Slovenia","SI","386"));
            codes.Add(new CountryCode("Solomon Islands","SB","677"));
            codes.Add(new CountryCode("Somalia","SO","252"));
            codes.Add(new CountryCode("South Africa","ZA","27"));
            codes.Add(new CountryCode("South Georgia and the South Sandwich Islands","GS","500"));
            codes.Add(new CountryCode("South Sudan","SS","211"));
            codes.Add(new CountryCode("Spain","ES","34"));
            codes.Add(new CountryCode("Sri Lanka","LK","94"));
            codes.Add(new CountryCode("Sudan","SD","249"));
            codes.Add(new CountryCode("Suriname","SR","597"));
            codes.Add(new CountryCode("Svalbard and Jan Mayen","SJ","47"));
            codes.Add(new CountryCode("Swaziland","SZ","268"));
            codes.Add(new CountryCode("Sweden","SE","46"));
            codes.Add(new CountryCode("Switzerland","CH","41"));
            codes.Add(new CountryCode("Syrian Arab Republic","SY","963"));
            codes.Add(new CountryCode("Taiwan, Province of China","TW","886"));
            codes.Add(new CountryCode("Tajikistan","TJ","992"));
            codes.Add(new CountryCode("Tanzania, United Republic of","TZ","255"));
            codes.Add(new CountryCode("Thailand","TH","66"));
            codes.Add(new CountryCode("Timor-Leste","TL","670"));
            codes.Add(new CountryCode("Togo","TG","228"));
            codes.Add(new CountryCode("Tokelau","TK","690"));
            codes.Add(new CountryCode("Tonga","TO","676"));
            codes.Add(new CountryCode("Trinidad and Tobago","TT","1-868"));
            codes.Add(new CountryCode("Tunisia","TN","216"));
            codes.Add(new CountryCode("Turkey","TR","90"));
            codes.Add(new CountryCode("Turkmenistan","TM","993"));
            codes.Add(new CountryCode("Turks and Caicos Islands","TC","1-649"));
            codes.Add(new CountryCode("Tuvalu","TV","688"));
            codes.Add(new CountryCode("Uganda","UG","256"));
            codes.Add(new CountryCode("Ukraine","UA","380"));
            codes.Add(new CountryCode("United Arab Emirates","AE","971"));
            codes.Add(new CountryCode("United Kingdom","GB","44"));
            codes.Add(new CountryCode("United States","US","1"));
            codes.Add(new CountryCode("United States Minor Outlying Islands","UM"," "));
            codes.Add(new CountryCode("Uruguay","UY","598"));
            codes.Add(new CountryCode("Uzbekistan","UZ","998"));
            codes.Add(new CountryCode("Vanuatu","VU","678"));
            codes.Add(new CountryCode("Venezuela, Bolivarian Republic of","VE","58"));
            codes.Add(new CountryCode("Viet Nam","VN","84"));
            codes.Add(new CountryCode("Virgin Islands, British","VG","1-284"));
            codes.Add(new CountryCode("Virgin Islands, U.S.","VI","1-340"));
            codes.Add(new CountryCode("Wallis and Futuna","WF","681"));
            codes.Add(new CountryCode("Western Sahara","EH","212"));
            codes.Add(new CountryCode("Yemen","YE","967"));
            codes.Add(new CountryCode("Zambia","ZM","260"));
            codes.Add(new CountryCode("Zimbabwe","ZW","263"));
            // This is the last entry, so it is checked after all the others; it shares "358" with
            // Finland.
            codes.Add(new CountryCode("Åland Islands","AX","358"));
            // Publishes the completed list; from here on it is only read.
            this.countryCodes = codes;
        }
    }
}
