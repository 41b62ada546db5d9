/*
 * Maps a 16-bit manufacturer code to an EstaManEntry that holds organisation and company text,
 * using one static switch in GetEntry. The method keeps no cached or shared state and builds a
 * fresh entry on every call, so callers may use it in any order and as often as they like. A code
 * with no matching case falls through to the default branch, which returns Unknown in both text
 * fields. Every branch sets FormallyRegistered to false, so the flag never tells one code from
 * another.
 */
namespace ArtNET {
    /// <summary>
    /// A stateless holder for the lookup. It has no fields and no constructor logic, so nothing
    /// needs to be set up before GetEntry is called.
    /// </summary>
    public static class EstaManEntryList {
        /// <summary>
        /// The result comes from a single switch on code, with one return per case. Each branch
        /// allocates a new EstaManEntry, so a caller that changes the returned object does not
        /// affect later lookups. The method never returns null: any code without a case, from 3 up
        /// to 65534, reaches the default branch. Case labels may appear in any order, but C#
        /// rejects a label used twice, so adding a code that already exists fails at compile time
        /// rather than shadowing the earlier entry.
        /// </summary>
        public static EstaManEntry GetEntry(ushort code) {
            switch (code) {
                // Code 0 is one of the few entries with both Organisation and Company filled.
                // Codes 4660 and 65535 return the same Company text, but leave Organisation blank,
                // so a caller that compares only Company cannot tell these three codes apart.
                case 0: return new EstaManEntry() {
                    Organisation = "ESTA".Trim(),
                    Company = "ESTA".Trim(),
                    FormallyRegistered = false
                };
                // The Trim calls run on every lookup rather than once, and each one strips leading
                // and trailing whitespace from the literal. For these literals, which have no
                // surrounding spaces, the value is unchanged.
                case 1: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GEE".Trim(),
                    FormallyRegistered = false
                };
                case 2: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Abstract AVR Ltd.".Trim(),
                    FormallyRegistered = false
                };

                // No case covers codes 3 through 130, so a call such as GetEntry(100) skips all
                // cases and returns the default entry with Company set to Unknown.
                case 131: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Bright Moon Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 132: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LEDIXIS (Exalux brand)".Trim(),
                    FormallyRegistered = false
                };
                case 133: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Nanshi Light Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 134: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Intella System Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 135: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LMBD".Trim(),
                    FormallyRegistered = false
                };
                case 136: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou YaFeng Optoelectronic Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 137: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "The Production Warehouse (Vulcan Lighting)".Trim(),
                    FormallyRegistered = false
                };
                case 138: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Lees Electronics Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 139: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Opto Tech Corporation".Trim(),
                    FormallyRegistered = false
                };
                case 140: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LRX Lighting (Dwight Crane Ltd.)".Trim(),
                    FormallyRegistered = false
                };
                case 141: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Minghao Electronic Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 142: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Ao Mei Di Stage Lighting Equipment Co.,Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 143: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Jiangmen Coolfish Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 144: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Cyclops Lighting".Trim(),
                    FormallyRegistered = false
                };
                // The parentheses are part of the Company text and are returned as written. Trim
                // only removes whitespace at the two ends of the string.
                case 145: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Shuozhi Optoelectronic Technology Co., Ltd. (Konelite)".Trim(),
                    FormallyRegistered = false
                };
                case 146: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "digiLED (UK) Ltd.".Trim(),
                    FormallyRegistered = false
                };

                // Codes 147 through 153 have no case, so GetEntry(150) returns the default Unknown
                // entry rather than a neighbouring code's entry.
                case 154: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Haoyang Electronic Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 155: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Jiawei Electronic Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 156: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LuxBalance Lighting".Trim(),
                    FormallyRegistered = false
                };

                // Code 157 has no case of its own; GetEntry(157) lands in the default branch even
                // though 156 and 158 both resolve.
                case 158: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Flying Butterfly Stage Lighting Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 159: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Efore SpA".Trim(),
                    FormallyRegistered = false
                };
                case 160: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Dicolor Optoelectronics Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 161: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Creative Lighting And Sound Systems Pty Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 162: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "EMP Designs Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 163: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GuangZhou Huanshi Lighting Equipment Co., Limited".Trim(),
                    FormallyRegistered = false
                };
                // The literal ends in a space, and Trim removes it. The returned Company therefore
                // has one character fewer than the literal, and an equality test against the
                // literal with the space would fail.
                case 164: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SAKMA Electronica Industrial S.A.U. ".Trim(),
                    FormallyRegistered = false
                };

                // Codes 165 and 166 have no case, so they resolve to the default entry with
                // Unknown in both fields.
                case 167: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Syncronorm GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 168: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Iwasaki Electric Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // As in case 164, the trailing space inside the literal is removed by Trim before
                // the value is stored in Company.
                case 169: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Richter Lighting Technologies GmbH ".Trim(),
                    FormallyRegistered = false
                };

                case 170: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hangzhou Easun Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 171: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MFX Asia Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 172: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ZhouChuang Industrial Co. Limited".Trim(),
                    FormallyRegistered = false
                };
                case 173: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ColorDeve Co. Limited".Trim(),
                    FormallyRegistered = false
                };
                case 174: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Vitrulux Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 175: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "NanoPLC LLC".Trim(),
                    FormallyRegistered = false
                };
                case 176: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ARENA LUCI s.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 177: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Omarte Lighting Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 178: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "unonovesette srl".Trim(),
                    FormallyRegistered = false
                };
                case 179: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LANTERN".Trim(),
                    FormallyRegistered = false
                };
                case 180: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lumos Design".Trim(),
                    FormallyRegistered = false
                };
                case 181: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Suga koubou Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 182: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DiGidot Technologies BV".Trim(),
                    FormallyRegistered = false
                };
                case 183: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Bron Elektronik AG".Trim(),
                    FormallyRegistered = false
                };
                case 184: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Singba Light Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };

                // This is one of the longer Company strings. The method imposes no length limit,
                // so a caller that writes the text into a fixed-size field must cut it itself.
                case 185: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Baiyun District Sanjie Eletronic Stage Lighting Audio Equipment Factory".Trim(),
                    FormallyRegistered = false
                };
                case 186: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LiteGear Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 187: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Digital Lighting Engineering & Design, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 188: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ambion GmbH (Ambrain)".Trim(),
                    FormallyRegistered = false
                };
                case 189: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "numeo GmbH".Trim(),
                    FormallyRegistered = false
                };
                // The literal ends in a space after the closing parenthesis; Trim drops that
                // space, so the returned Company ends with the parenthesis.
                case 190: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "The Light Luminary for Cine and TV S.L. (VELVET LIGHT) ".Trim(),
                    FormallyRegistered = false
                };
                case 191: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GTR Industries".Trim(),
                    FormallyRegistered = false
                };
                case 192: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Foshan Yinhe Lanjing Lighting & Electrical Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 193: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Jingchuang Water Technology".Trim(),
                    FormallyRegistered = false
                };
                case 194: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ledogen".Trim(),
                    FormallyRegistered = false
                };
                case 195: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Xicato".Trim(),
                    FormallyRegistered = false
                };
                case 196: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Dahe Electronic Technology Co. Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 197: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DAGE Stage Lighting Master Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 198: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Lantian Electronic Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 199: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "THOR".Trim(),
                    FormallyRegistered = false
                };

                // No case exists for codes 200 through 256; for example, GetEntry(230) returns the
                // default entry with Unknown in both fields.
                case 257: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "St. Anne Engineering GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 258: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Bortis Elektronik".Trim(),
                    FormallyRegistered = false
                };
                case 259: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Fontana Technologies".Trim(),
                    FormallyRegistered = false
                };
                case 260: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Blizzard Lighting, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 261: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LIGHTHOW (SHANGHAI) Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Code 262 has no case, so the run from 257 breaks here and GetEntry(262) returns
                // the default entry.
                case 263: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Inventronics (Hangzhou), Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 264: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Haya Lighting Equipment Limited".Trim(),
                    FormallyRegistered = false
                };
                case 265: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "V-Productions".Trim(),
                    FormallyRegistered = false
                };
                case 266: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Elektralite".Trim(),
                    FormallyRegistered = false
                };
                case 267: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DesignLED Technology (HK) Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 268: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SES (Entertainment Services) Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 269: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lumos / DMLite".Trim(),
                    FormallyRegistered = false
                };
                case 270: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou ATON Lighting Technology Co.,Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 271: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Saco Technologies Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 272: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "APF S.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 273: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Radig Hard & Software".Trim(),
                    FormallyRegistered = false
                };
                case 274: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RGB Lighting Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 275: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Airstar SAS".Trim(),
                    FormallyRegistered = false
                };
                case 276: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "BSL Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 277: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Kontrolcla Show Control S.L.".Trim(),
                    FormallyRegistered = false
                };
                case 278: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SmoothLUX B.V.".Trim(),
                    FormallyRegistered = false
                };
                case 279: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AD Toyo Lighting (Guangzhou) Co.,Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 280: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Vello Light Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 281: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Peter Schneyder Design Management GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 282: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Hotion Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 283: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Jumptronic GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 284: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Letong Electronic (Guangzhou) Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space in this literal, so the stored Company ends with
                // the final full stop.
                case 285: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Yangzhou Zhituo Lighting Vision Technology Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                // No case covers codes 286 through 363, so GetEntry(300) returns the default
                // Unknown entry.
                case 364: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LGR".Trim(),
                    FormallyRegistered = false
                };
                case 365: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hive Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 366: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Artled Technology Corp.".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space in the literal is removed by Trim before the entry is
                // returned.
                case 367: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SQD Lighting Co. Ltd ".Trim(),
                    FormallyRegistered = false
                };

                // Codes 368 through 399 have no case; GetEntry(380) takes the default branch.
                case 400: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Wizlogics Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 401: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sycra Technologies".Trim(),
                    FormallyRegistered = false
                };
                // Codes 402 through 408 fall to the default branch, so GetEntry(405) yields
                // Unknown.
                case 409: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ocean LED Marine Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 410: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TwoGain Electronics".Trim(),
                    FormallyRegistered = false
                };
                case 411: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ElectroTAS Soluciones Profesionales".Trim(),
                    FormallyRegistered = false
                };
                // Codes 412 through 414 have no case and resolve to the default entry.
                case 415: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DaisaLed Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 416: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Light With LED".Trim(),
                    FormallyRegistered = false
                };
                case 417: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Yuesheng Stage Light Limited".Trim(),
                    FormallyRegistered = false
                };
                case 418: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Art Lighting Production, s.r.o.".Trim(),
                    FormallyRegistered = false
                };
                case 419: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Dongguan Yongya Technology Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 420: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Custom Effects LED Solutions Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 421: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MJ Lighting Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 422: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hengmei Lighting Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Code 423 has no case, so it returns the default entry although 422 and 424 both
                // resolve.
                case 424: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ZongDa Photoelectricity Science and Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 425: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Uniview LED Ltd. Co.".Trim(),
                    FormallyRegistered = false
                };
                case 426: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Vitec Videocom Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 427: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shanghai Euchips Industrial Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 428: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DongGuan Phcistar Optoelectronics Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Codes 429 and 430 have no case and return the default Unknown entry.
                case 431: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hunan Minghe Opto Tech Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Code 432 has no case, so GetEntry(432) returns the default entry.
                case 433: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lightcare A/S".Trim(),
                    FormallyRegistered = false
                };
                case 434: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DJSI Schinstad ANS (Northern Light)".Trim(),
                    FormallyRegistered = false
                };
                case 435: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Alex Sample".Trim(),
                    FormallyRegistered = false
                };
                case 436: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Inventeq B.V.".Trim(),
                    FormallyRegistered = false
                };
                case 437: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Beijing Soft Rock Technology Development Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Codes 438 through 445 have no case; GetEntry(440) returns Unknown.
                case 446: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "BEN-RI Electronica S.A.".Trim(),
                    FormallyRegistered = false
                };
                // Codes 447 through 454 fall to the default branch. The literal here also ends in
                // a space, which Trim removes.
                case 455: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SCHIEDERWERK GmbH ".Trim(),
                    FormallyRegistered = false
                };
                // Trim strips the trailing space after the final full stop in this literal.
                case 456: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou JINLIN Stage Lighting Equipment Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 457: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ALPHA LITE Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 458: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CASCADE s.a.s.".Trim(),
                    FormallyRegistered = false
                };
                case 459: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "I-Light USA, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 460: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Portman Custom Lights".Trim(),
                    FormallyRegistered = false
                };
                case 461: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Compulite Systems (2000) LTD".Trim(),
                    FormallyRegistered = false
                };
                case 462: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Railiks Enterprises".Trim(),
                    FormallyRegistered = false
                };
                case 463: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SRM Technik GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 464: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shanghai Semping Electronics Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 465: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Yarilo Pro".Trim(),
                    FormallyRegistered = false
                };
                case 466: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GIP Innovation Tools GmbH".Trim(),
                    FormallyRegistered = false
                };
                // One of the few entries whose Organisation is not blank. The Organisation holds a
                // short form and Company holds a longer name, so callers reading both fields get
                // two different strings for this code.
                case 467: return new EstaManEntry() {
                    Organisation = "AKSERA".Trim(),
                    Company = "JSC Aksera".Trim(),
                    FormallyRegistered = false
                };
                case 468: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "x-labs".Trim(),
                    FormallyRegistered = false
                };
                case 469: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Liantronics Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 470: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Argent Data Systems, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 471: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LIMEDIA".Trim(),
                    FormallyRegistered = false
                };
                case 472: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Daniel Large Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 473: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lightronics Inc.".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space in the literal is removed by Trim before the value is stored.
                case 474: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Daisy Electronic Technology Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 475: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Logen Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 476: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LED Linear GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 477: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Photonia srl".Trim(),
                    FormallyRegistered = false
                };
                case 478: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Baiyun Xinxiang Lighting Equipment Factory (XPRO LIGHT)".Trim(),
                    FormallyRegistered = false
                };
                case 479: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GuangZhou Dream Lighting Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 480: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "IBN Labs Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Codes 481 through 513 have no case, so GetEntry(500) returns the default Unknown
                // entry.
                case 514: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Chris Example".Trim(),
                    FormallyRegistered = false
                };
                case 515: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Artemide S.p.A".Trim(),
                    FormallyRegistered = false
                };
                case 516: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LIGHTLINE Lasertechnik GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 517: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SmartShow UK".Trim(),
                    FormallyRegistered = false
                };
                case 518: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Studio Due Light S.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 519: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SILL LIGHTS GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 520: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Yuming Vision Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 521: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ER Productions".Trim(),
                    FormallyRegistered = false
                };
                // No case covers codes 522 through 564; GetEntry(540) takes the default branch.
                case 565: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Company 235, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 578: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ABLELITE INTERNATIONAL".Trim(),
                    FormallyRegistered = false
                };
                case 603: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Imlight-Showtechnic".Trim(),
                    FormallyRegistered = false
                };
                case 623: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Acuity Brands Lighting Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 640: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Arrigo Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 672: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LLC Likhoslavl Plant of Lighting Engineering (Svetotehnika)".Trim(),
                    FormallyRegistered = false
                };
                case 673: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LLC Moscow Experimental Lighting Plant (TeleMechanic)".Trim(),
                    FormallyRegistered = false
                };
                // The literal ends in a space, which Trim removes, so the stored Company ends with
                // the last letter of the final word.
                case 674: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "OJSC Kadoshkinsky electrotechnical ".Trim(),
                    FormallyRegistered = false
                };
                case 675: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Big Bang Lightning".Trim(),
                    FormallyRegistered = false
                };
                case 676: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "McNicoll Entertainment Systems".Trim(),
                    FormallyRegistered = false
                };
                // Trim drops the trailing space after the final full stop.
                case 682: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Jinnax Opto Technology Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 683: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Rift Labs".Trim(),
                    FormallyRegistered = false
                };
                case 684: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PSL Electronik Sanayi ve Ticaret A.S.".Trim(),
                    FormallyRegistered = false
                };
                case 688: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DMXControl-Projects e.V.".Trim(),
                    FormallyRegistered = false
                };
                case 701: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RE-Engineering".Trim(),
                    FormallyRegistered = false
                };
                case 712: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Growflux LLC".Trim(),
                    FormallyRegistered = false
                };
                case 713: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Theatrixx Technologies".Trim(),
                    FormallyRegistered = false
                };
                case 714: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Acclaim Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 715: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GVA Lighting, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 716: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Brightix".Trim(),
                    FormallyRegistered = false
                };
                case 720: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Winona Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 721: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hoffmeister Leuchten GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 737: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Tait Towers Manufacturing Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 738: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CLF Lighting BV.".Trim(),
                    FormallyRegistered = false
                };
                case 746: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "d3 Technologies Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is filled here as well. It differs from Company in wording and
                // case, so neither field can be derived from the other.
                case 747: return new EstaManEntry() {
                    Organisation = "AMOLVIN RESEARCH LAB".Trim(),
                    Company = "Amolvin Research & Development Lab.".Trim(),
                    FormallyRegistered = false
                };
                case 748: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lutron Electronics".Trim(),
                    FormallyRegistered = false
                };
                case 749: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "OpenLX SP Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 750: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Firma EXAMPLO - Examplo Ivo".Trim(),
                    FormallyRegistered = false
                };
                case 751: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ABLETECH Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 752: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "iColor LED Shenzhen Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 767: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Eway Stage Equipment Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 770: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Swefog Technology Group AB".Trim(),
                    FormallyRegistered = false
                };
                case 771: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shanghai Moons' Automation Control Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 773: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DiCon Fiberoptics, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 774: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "feno GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 775: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ledium Kft.".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space in this literal is removed by Trim.
                case 776: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ImageCue LLC ".Trim(),
                    FormallyRegistered = false
                };
                // The backslash escapes put literal double-quote characters into the Company text.
                // The returned string contains the quote marks themselves, not the backslashes.
                case 783: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Litewise Lighting Equipments Co., Ltd. dba \"EK Lights\"".Trim(),
                    FormallyRegistered = false
                };
                case 812: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Carallon Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 826: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lux Lumen".Trim(),
                    FormallyRegistered = false
                };
                case 843: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Rosstech Signals Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 911: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Strich Labs".Trim(),
                    FormallyRegistered = false
                };
                case 913: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Alcorn McBride Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 915: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "i2Systems".Trim(),
                    FormallyRegistered = false
                };
                case 916: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Prism Projection".Trim(),
                    FormallyRegistered = false
                };
                case 923: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lightforce Lasertechnik".Trim(),
                    FormallyRegistered = false
                };
                case 929: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "INAREX INC.".Trim(),
                    FormallyRegistered = false
                };
                case 930: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "licht.team".Trim(),
                    FormallyRegistered = false
                };
                case 938: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AIGA Electronic (GuangZhou) Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 981: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "eX Systems".Trim(),
                    FormallyRegistered = false
                };
                case 982: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "i-Lumen".Trim(),
                    FormallyRegistered = false
                };
                // Codes 983 through 1027 have no case, so GetEntry(1000) returns the default
                // entry.
                case 1028: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Luminxa".Trim(),
                    FormallyRegistered = false
                };
                case 1060: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "FLUX ECLAIRAGE".Trim(),
                    FormallyRegistered = false
                };
                case 1088: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou VAS Lighting Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1102: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ben Peoples Industries, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 1103: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "B2 Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1109: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lamp & Pencil".Trim(),
                    FormallyRegistered = false
                };
                case 1166: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Krisledz Pte. Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space is removed by Trim, so the stored value ends in a full stop.
                case 1167: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Grand Canyon LED Lighting System (Suzhou) Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 1190: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MEB Veranstaltungstechnik GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 1193: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Dana Testperson".Trim(),
                    FormallyRegistered = false
                };
                case 1205: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Major".Trim(),
                    FormallyRegistered = false
                };
                case 1206: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "IntiLED".Trim(),
                    FormallyRegistered = false
                };
                case 1208: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Hongcai Stage Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1220: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ephesus Lighting, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 1239: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Targetti Sankey Spa".Trim(),
                    FormallyRegistered = false
                };
                case 1240: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Hong Yuan Electronic Technology Co., LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 1245: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Topstriving Photoelectricity Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1276: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Syncrolite LLC".Trim(),
                    FormallyRegistered = false
                };
                case 1290: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ChamSys Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1308: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ambitsel, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 1321: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "OSRAM".Trim(),
                    FormallyRegistered = false
                };
                case 1335: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TERMINAL-COM".Trim(),
                    FormallyRegistered = false
                };
                case 1344: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "EverBrighten Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1366: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RAYSYS".Trim(),
                    FormallyRegistered = false
                };
                case 1375: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PRO-SOLUTIONS".Trim(),
                    FormallyRegistered = false
                };
                case 1387: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "COSMOLIGHT SRL".Trim(),
                    FormallyRegistered = false
                };
                case 1388: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lumascape Lighting Industries".Trim(),
                    FormallyRegistered = false
                };
                case 1395: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "JIAXING XINHUALI LIGHTING & SOUNDING CO., LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 1408: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Innovation LED Limited".Trim(),
                    FormallyRegistered = false
                };
                case 1414: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "K 5600, Inc.".Trim(),
                    FormallyRegistered = false
                };
                // Trim strips the trailing space from this literal before it is returned.
                case 1416: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GuangZhou XiangMing Light Limited ".Trim(),
                    FormallyRegistered = false
                };
                case 1440: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Stage Smarts AB".Trim(),
                    FormallyRegistered = false
                };
                // The literal ends in a space after the full stop; Trim removes it.
                case 1451: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Lesan Lighting Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space, leaving a Company that ends in GmbH.
                case 1461: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Turkowski GmbH ".Trim(),
                    FormallyRegistered = false
                };
                case 1487: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Brighten Technology Development Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1491: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "D-LED Illumination Technologies Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1515: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GUANGZHOU BO WEI TE LIGHTING CO.LTD".Trim(),
                    FormallyRegistered = false
                };
                case 1519: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Chai Yi Light Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space is stripped by Trim before the entry is returned.
                case 1527: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Immersive Design Studios Inc. ".Trim(),
                    FormallyRegistered = false
                };
                case 1542: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou YiGuang Stage Lighting Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1545: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Diginet Control Systems Pty Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 1546: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Kindwin Opto Electronic (ShenZhen) Co. Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 1547: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lighting Science Group (formerly LED Effects, Inc.)".Trim(),
                    FormallyRegistered = false
                };
                case 1579: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CKC Lighting Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1594: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AVM Belgium BVBA".Trim(),
                    FormallyRegistered = false
                };
                case 1604: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "COLEDER DISPLAY CO., LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 1605: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MATSUMURA ELECTRIC MFG. CO. , LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 1616: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RDC, Inc. d.b.a. LynTec".Trim(),
                    FormallyRegistered = false
                };
                case 1619: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "USAI, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 1620: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HUNAN XIANG CAIXU FILM AND TELEVISION CULTURE CO.LTD".Trim(),
                    FormallyRegistered = false
                };
                case 1630: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "OFilms".Trim(),
                    FormallyRegistered = false
                };
                case 1647: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GUANGZHOU CY LIGHTING EQUIPMENT CO.,LTD".Trim(),
                    FormallyRegistered = false
                };
                case 1660: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LOTRONIC SA".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space after the last full stop.
                case 1666: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Beijing Ming Rui Lighting Technology Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 1668: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LEDART LLC".Trim(),
                    FormallyRegistered = false
                };
                case 1669: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "IBL/ESD-Datentechnik GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 1678: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GUANGZHOU TEANMA STAGE LIGHTING FACTORY".Trim(),
                    FormallyRegistered = false
                };
                case 1696: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Light.Audio.Design".Trim(),
                    FormallyRegistered = false
                };
                case 1697: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ProTec GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 1699: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RODLIGHT JONAS MUSTERMANN".Trim(),
                    FormallyRegistered = false
                };
                case 1710: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CANARA LIGHTING INDUSTRIES PVT LTD".Trim(),
                    FormallyRegistered = false
                };
                case 1721: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GUANGZHOU DASEN LIGHTING CORPORATION LIMITED".Trim(),
                    FormallyRegistered = false
                };
                case 1732: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RHENAC Systems GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 1735: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "L&L Luce&Light".Trim(),
                    FormallyRegistered = false
                };
                case 1742: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "American-Pro International".Trim(),
                    FormallyRegistered = false
                };
                case 1766: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Equipson S.A.".Trim(),
                    FormallyRegistered = false
                };
                case 1772: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SISTEMA Jsc".Trim(),
                    FormallyRegistered = false
                };
                case 1776: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CTG sp. z o.o.".Trim(),
                    FormallyRegistered = false
                };
                case 1794: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Drinelec".Trim(),
                    FormallyRegistered = false
                };
                case 1799: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Conceptinetics Technologies and Consultancy Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1800: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AK-LIGHT".Trim(),
                    FormallyRegistered = false
                };
                case 1807: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Theatrelight New Zealand".Trim(),
                    FormallyRegistered = false
                };
                case 1808: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "D.T.S. Illuminazione srl".Trim(),
                    FormallyRegistered = false
                };
                case 1810: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Laser Imagineering GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 1823: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Moss LED Inc".Trim(),
                    FormallyRegistered = false
                };
                case 1828: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PHC Lighting & BMS Sp. z o.o.".Trim(),
                    FormallyRegistered = false
                };
                case 1836: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SGM A/S".Trim(),
                    FormallyRegistered = false
                };
                case 1839: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RayComposer - T. Sample".Trim(),
                    FormallyRegistered = false
                };
                case 1842: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Galaxia Electronics".Trim(),
                    FormallyRegistered = false
                };
                case 1844: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CPOINT".Trim(),
                    FormallyRegistered = false
                };
                case 1851: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Corsair Technology Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 1871: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Panasonic Corporation".Trim(),
                    FormallyRegistered = false
                };
                case 1880: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "IMPOLUX GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 1887: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LEDEngin Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 1898: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "BeamZ (Tronios B.V.)".Trim(),
                    FormallyRegistered = false
                };
                case 1910: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "lumenetix".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is set to a value unrelated in spelling to the Company text, so a
                // display that shows only one field would show a different name for this code.
                case 1930: return new EstaManEntry() {
                    Organisation = "DMXTOOLBOX".Trim(),
                    Company = "FATEC sarl".Trim(),
                    FormallyRegistered = false
                };
                case 1938: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MY-Semi Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 1955: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou GBR PROLIGHT GROUP CO.,LTD (GBR PROLIGHT)".Trim(),
                    FormallyRegistered = false
                };
                case 1965: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CLS LED BV".Trim(),
                    FormallyRegistered = false
                };
                case 1966: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "A-LITE B.V.".Trim(),
                    FormallyRegistered = false
                };
                case 1968: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ADDiCTiON BoX GbR".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space inside the literal is removed by Trim.
                case 1969: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TBF-PyroTec GmbH ".Trim(),
                    FormallyRegistered = false
                };
                case 1984: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Code Mercenaries GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 1986: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "BOOQlight BV".Trim(),
                    FormallyRegistered = false
                };
                case 1996: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Griven S.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 1999: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MH-Sound".Trim(),
                    FormallyRegistered = false
                };
                case 2010: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Flytech s.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 2026: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Le Maitre Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2035: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sam Light".Trim(),
                    FormallyRegistered = false
                };
                case 2045: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "THELIGHT Luminary for Cine and TV S.L.".Trim(),
                    FormallyRegistered = false
                };
                case 2047: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou HOMEI LIGHT Manufacturer".Trim(),
                    FormallyRegistered = false
                };
                case 2048: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hongyeah Light".Trim(),
                    FormallyRegistered = false
                };
                case 2055: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Event Lighting Pty, Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2056: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Eaton - Zero 88".Trim(),
                    FormallyRegistered = false
                };
                case 2057: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "mumoco GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 2058: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen FantaLED Electronics Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2061: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HBJ Elektronik".Trim(),
                    FormallyRegistered = false
                };
                case 2063: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Navo Corp.".Trim(),
                    FormallyRegistered = false
                };
                case 2106: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Bright Ideas Custom Electronics Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 2111: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen LeiFei Lighting Technologies Co.,Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2117: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Cush Light LLC".Trim(),
                    FormallyRegistered = false
                };
                case 2123: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Neon Circus Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2124: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Ba Lin Electronic Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2125: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou NECO Stage Lighting Factory".Trim(),
                    FormallyRegistered = false
                };
                case 2129: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Junction Inc. Ltd".Trim(),
                    FormallyRegistered = false
                };
                // Trim strips the trailing space from this literal.
                case 2136: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Juno Lighting Group ".Trim(),
                    FormallyRegistered = false
                };
                case 2138: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Ming Jing Stage Light Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2143: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Media Visions, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 2149: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Contrade GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 2153: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Club Cannon LLC".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space after Ltd is removed by Trim.
                case 2158: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Hi-LTTE Electronics Technology Co.,Ltd ".Trim(),
                    FormallyRegistered = false
                };
                case 2160: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hunan YESTECH Optoelectronic Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2164: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Snow Professional Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 2165: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ARC Solid-State Lighting Corp.".Trim(),
                    FormallyRegistered = false
                };
                case 2166: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Power Gems LTD".Trim(),
                    FormallyRegistered = false
                };
                case 2168: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "OTTEC Technology GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 2176: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GuangZhou LiDang Technology Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 2180: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Bright Group".Trim(),
                    FormallyRegistered = false
                };
                case 2181: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SIRS-E".Trim(),
                    FormallyRegistered = false
                };
                case 2186: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Highendled Electronics Company Limited".Trim(),
                    FormallyRegistered = false
                };
                case 2189: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Ling Yang lighting Science and Technology Co.,Ltd".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space after the final full stop.
                case 2190: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Stage One International Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 2191: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "First Design System Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 2192: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Taurus Light Co.,Limited".Trim(),
                    FormallyRegistered = false
                };
                case 2193: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Feiner Lichttechnik GMBH".Trim(),
                    FormallyRegistered = false
                };
                case 2202: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ADL Electronics Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2205: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "gobo.ws".Trim(),
                    FormallyRegistered = false
                };
                case 2210: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Gesida Light Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2212: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Adam Hall GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 2215: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GuangZhou Deliya Opto-electronic Tech Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2218: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PiXL Factory".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space in the literal is stripped by Trim.
                case 2219: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Qdot Lighting Limited ".Trim(),
                    FormallyRegistered = false
                };
                case 2220: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Bushveld Labs".Trim(),
                    FormallyRegistered = false
                };
                case 2223: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AAdyn Technology".Trim(),
                    FormallyRegistered = false
                };
                case 2224: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "KIM Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 2226: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MCI Group".Trim(),
                    FormallyRegistered = false
                };
                case 2227: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Stealth Light srl".Trim(),
                    FormallyRegistered = false
                };
                case 2230: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Graf Lichttechnik UG".Trim(),
                    FormallyRegistered = false
                };
                case 2234: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Meteor Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 2235: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou CHEN Electronic Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2237: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lug Light Factory Sp. z o. o.".Trim(),
                    FormallyRegistered = false
                };
                case 2239: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Times Square Stage Lighting Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 2241: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Project SSSHH Incorporated".Trim(),
                    FormallyRegistered = false
                };
                case 2243: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Spark Stage Equipment Co. Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2245: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "EHRGEIZ Lichttechnik GmbH".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space, so the stored Company ends in Limited.
                case 2259: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SVI Public Company Limited ".Trim(),
                    FormallyRegistered = false
                };
                case 2260: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sensa-Lite Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2262: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Precision Vision Intelligent Equipment Co, Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2263: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PatternAgents, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 2264: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "W.A. Benjamin Electric Co.".Trim(),
                    FormallyRegistered = false
                };
                case 2265: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "STILED".Trim(),
                    FormallyRegistered = false
                };
                case 2266: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PLC Intelligent Technology (Shanghai) Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2269: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Eli Demo".Trim(),
                    FormallyRegistered = false
                };
                case 2272: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Red Arrow Controls".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space after LTD is removed by Trim.
                case 2273: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen CLT Electronics Co.,LTD ".Trim(),
                    FormallyRegistered = false
                };
                case 2275: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou JinZhiHui Electronic Technology Co.,Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2279: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "3A Guangzhou Electronics Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2284: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Frankie Muster".Trim(),
                    FormallyRegistered = false
                };
                case 2285: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ShowLED".Trim(),
                    FormallyRegistered = false
                };
                case 2286: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Spacelights".Trim(),
                    FormallyRegistered = false
                };
                case 2288: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guang Dong LMJ Lighting Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2289: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SanDevices, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 2291: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Outdoor Lasers Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2294: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Eulum Design, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 2297: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ACS - Ackerman Computer Sciences".Trim(),
                    FormallyRegistered = false
                };
                case 2298: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Phaton Lighting Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2302: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Zhuhai Shengchang Electronics Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2304: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "nox multimedia GmbH".Trim(),
                    FormallyRegistered = false
                };
                // Another entry with a non-blank Organisation; its text is not a shortened form of
                // the Company string.
                case 2305: return new EstaManEntry() {
                    Organisation = "CaveLighting".Trim(),
                    Company = "GermTec GmbH & Co. KG".Trim(),
                    FormallyRegistered = false
                };
                case 2306: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DongGuan Betterway Lighting Co.,Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2307: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen INFiLED Electronics, Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2308: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Bigbear Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2316: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GRE Alpha".Trim(),
                    FormallyRegistered = false
                };
                case 2318: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sichuan esRadio Technology Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2321: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Aceda Professional Lighting Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2322: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ags - Wissenschaftliche Arbeitsgemeinschaft fur Studio- und Senderfragen".Trim(),
                    FormallyRegistered = false
                };
                case 2324: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Xenio".Trim(),
                    FormallyRegistered = false
                };
                case 2326: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ACTOR-MATE CO., LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 2328: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "David O Smith Design".Trim(),
                    FormallyRegistered = false
                };
                case 2330: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Celex LED Technology Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2331: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Krislite Pte. Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2333: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TouchPlate Technologies Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 2336: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Vexica Technology Limited".Trim(),
                    FormallyRegistered = false
                };
                case 2339: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hangzhou Roleds Lighting System Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2341: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Aiweidy Lighting Acoustics Equipment Co.,Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space after Limited.
                case 2342: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Elumeros Lighting Limited ".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space in the literal is stripped by Trim.
                case 2351: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Shinelight Stage Equipment Factory ".Trim(),
                    FormallyRegistered = false
                };
                case 2352: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "jiaozuo shengguang film &equipment Co. Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2353: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Cristal Controles".Trim(),
                    FormallyRegistered = false
                };
                case 2357: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Huadu District Richa Lighting Equipment Factory".Trim(),
                    FormallyRegistered = false
                };
                case 2358: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AquaTronic".Trim(),
                    FormallyRegistered = false
                };
                case 2360: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Vanray Lighting Equipment CO.,Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2361: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Edelmann Electronics".Trim(),
                    FormallyRegistered = false
                };
                case 2362: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HDT impex s.r.o.".Trim(),
                    FormallyRegistered = false
                };
                case 2367: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Julong Platform Lighting Equipment Factory".Trim(),
                    FormallyRegistered = false
                };
                case 2368: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen CreateLED Electronics Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 2369: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzen Zhuoyang Intelligent Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };

                case 2373: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Lin Xiang Stage Lighting Equipment CO.,LTD".Trim(),
                    FormallyRegistered = false
                };
                case 2374: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TBE Srl".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space after Ltd is removed by Trim.
                case 2385: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou GTD Lighting Technology Co., Ltd ".Trim(),
                    FormallyRegistered = false
                };
                case 2386: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Sunway Entertainment Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is filled with a short form here. The Company text contains
                // parentheses, which are returned as written because Trim only touches the ends.
                case 2392: return new EstaManEntry() {
                    Organisation = "VDI".Trim(),
                    Company = "Illum Technology LLC (previously Verde Designs, Inc.)".Trim(),
                    FormallyRegistered = false
                };
                case 2393: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Urbs Lighting, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 2394: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "kLabs Research UK".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is set to a short form and Company to a longer name, so the two
                // fields differ for this code.
                case 2399: return new EstaManEntry() {
                    Organisation = "ElabNET".Trim(),
                    Company = "Elaborated Networks GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 2400: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Fineline Solutions Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2405: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Fontana Fountains".Trim(),
                    FormallyRegistered = false
                };
                case 2413: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Xin Yilong Stage Lighting Equipment Co., Limited".Trim(),
                    FormallyRegistered = false
                };
                case 2420: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Marumo Electric Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2421: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "KB Design".Trim(),
                    FormallyRegistered = false
                };
                case 2423: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou HuaYong Intelligent Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2426: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Teamboyce Limited".Trim(),
                    FormallyRegistered = false
                };
                case 2429: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Brink Electronics".Trim(),
                    FormallyRegistered = false
                };
                case 2431: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RaumZeitLabor e.V.".Trim(),
                    FormallyRegistered = false
                };
                case 2432: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Moog Animatics".Trim(),
                    FormallyRegistered = false
                };
                case 2433: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Luxam, Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2434: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AC Entertainment Products Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2438: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ROE Visual Co. Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2439: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "sample-maker.example".Trim(),
                    FormallyRegistered = false
                };
                case 2443: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Glow Motion Technologies, LLC.".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space after the final full stop.
                case 2444: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Longrich Energy Sources Technology Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 2445: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Batmink Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space after Limited is stripped by Trim.
                case 2446: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ecosense Lighting Company Limited ".Trim(),
                    FormallyRegistered = false
                };
                case 2447: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Digital Sputnik Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 2454: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CCI Power Supplies, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 2458: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Aixz International (S)".Trim(),
                    FormallyRegistered = false
                };
                case 2462: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LLC Lighting Technologies production".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is filled, and its text also appears at the start of the Company
                // string.
                case 2464: return new EstaManEntry() {
                    Organisation = "Rnet".Trim(),
                    Company = "Rnet Lighting Technology Limited".Trim(),
                    FormallyRegistered = false
                };
                case 2466: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Fountain People".Trim(),
                    FormallyRegistered = false
                };
                case 2469: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Prolight Concepts Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2478: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Robert Juliat".Trim(),
                    FormallyRegistered = false
                };
                case 2479: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Autotech Co.".Trim(),
                    FormallyRegistered = false
                };
                case 2483: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Aquatique Show Int.".Trim(),
                    FormallyRegistered = false
                };
                case 2484: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Brompton Technology Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 2488: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Prolites S.A.L.".Trim(),
                    FormallyRegistered = false
                };
                case 2497: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Argetron Elektrik Elektronik Organizasyon Gida San. ve Dis Tic. Ltd. Sti.".Trim(),
                    FormallyRegistered = false
                };
                case 2499: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Velleman nv".Trim(),
                    FormallyRegistered = false
                };
                case 2504: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Crystal Fountains Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 2508: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Motomuto Aps".Trim(),
                    FormallyRegistered = false
                };
                case 2515: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "WLPS Wodielite Production Services".Trim(),
                    FormallyRegistered = false
                };
                case 2518: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Mittomakers".Trim(),
                    FormallyRegistered = false
                };
                case 2519: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Unilumin Group".Trim(),
                    FormallyRegistered = false
                };
                case 2526: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Matthias Bauch Software".Trim(),
                    FormallyRegistered = false
                };
                case 2537: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Starway".Trim(),
                    FormallyRegistered = false
                };
                case 2556: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "deskontrol electronics".Trim(),
                    FormallyRegistered = false
                };
                case 2561: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Star-Reach Corporation".Trim(),
                    FormallyRegistered = false
                };
                // Codes 2562 through 4369 have no case, so GetEntry(3000) returns the default
                // Unknown entry.
                case 4370: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Zhuhai Bincolor Electronic Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 4371: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SiliconCore Technology, Inc.".Trim(),
                    FormallyRegistered = false
                };
                // Codes 4372 through 4607 fall to the default branch; GetEntry(4500) yields
                // Unknown.
                case 4608: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Seekway Technology Limited".Trim(),
                    FormallyRegistered = false
                };
                case 4626: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HPL Light Company".Trim(),
                    FormallyRegistered = false
                };
                // This Company text matches that of code 0, but Organisation is blank here, unlike
                // in case 0.
                case 4660: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ESTA".Trim(),
                    FormallyRegistered = false
                };
                case 4826: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Newlab S.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 4832: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Luxlight Skandinavien AB".Trim(),
                    FormallyRegistered = false
                };
                case 4842: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Kolberg Percussion GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 4852: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Stage Services Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 4858: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hollywood Rentals LLC".Trim(),
                    FormallyRegistered = false
                };
                case 4862: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "City Design S.p.A.".Trim(),
                    FormallyRegistered = false
                };
                case 4894: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Blossom Communications Corp.".Trim(),
                    FormallyRegistered = false
                };
                case 4919: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Raven Systems Design, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 4941: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "VT-Control".Trim(),
                    FormallyRegistered = false
                };
                case 4976: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ingenieurbuero Stahlkopf".Trim(),
                    FormallyRegistered = false
                };
                case 5038: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Smartpark Creative Solutions".Trim(),
                    FormallyRegistered = false
                };
                case 5216: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SEIKO Epson Corporation".Trim(),
                    FormallyRegistered = false
                };
                case 5220: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HUMAL Elektroonika OU".Trim(),
                    FormallyRegistered = false
                };
                case 5264: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Grid Show Systems Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 5280: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Intense Lighting, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 5292: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Zaklad Elektroniczny AGAT s.c.".Trim(),
                    FormallyRegistered = false
                };
                case 5382: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "v2 Lighting Group, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 5388: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ACASS SYSTEMS LLC".Trim(),
                    FormallyRegistered = false
                };
                case 5418: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SHOWTACLE Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 5454: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Fire & Magic".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is filled, and the Company literal ends in a space that Trim
                // removes, so Company ends in INC.
                case 5536: return new EstaManEntry() {
                    Organisation = "MCSWE".Trim(),
                    Company = "GuangZhou MCSWE Technologies, INC ".Trim(),
                    FormallyRegistered = false
                };
                case 5538: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "FEIMEX".Trim(),
                    FormallyRegistered = false
                };
                case 5584: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Music & Lights S.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 5658: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "techKnow Design Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 5670: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LEDsistem Teknolojileri Tic. Ltd. Sti.".Trim(),
                    FormallyRegistered = false
                };
                case 5674: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Nerd's Meter".Trim(),
                    FormallyRegistered = false
                };
                case 5776: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "awaptec GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 5806: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Electrone Americas Ltd. Co.".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space in the literal is removed by Trim.
                case 5852: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Traxon Technologies Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 5860: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Aboutshow Color Light Co., LTD".Trim(),
                    FormallyRegistered = false
                };
                case 5882: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lite Puter Enterprise Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is set to a short form that also appears at the start of the
                // Company string.
                case 5902: return new EstaManEntry() {
                    Organisation = "SERVA".Trim(),
                    Company = "Serva Transport Systems GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 5966: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Nordgas SNe-lightingsystem".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is filled with a short form that also appears at the start of the
                // Company string.
                case 5968: return new EstaManEntry() {
                    Organisation = "YUESHENG".Trim(),
                    Company = "Yuesheng International Limited".Trim(),
                    FormallyRegistered = false
                };
                case 6152: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Jinye Electronic Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 6153: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Rotolight".Trim(),
                    FormallyRegistered = false
                };
                case 6280: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GUANZHOU KAVON STAGE EQUIPMENT CO., LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 6310: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Steadfast Technology".Trim(),
                    FormallyRegistered = false
                };
                case 6456: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Solid State Luminaires".Trim(),
                    FormallyRegistered = false
                };
                case 6552: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PLS Electronics Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 6585: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Duralamp S.p.A.".Trim(),
                    FormallyRegistered = false
                };
                case 6586: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Xinzhijie Photoelectric Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 6587: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Panalux Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 6648: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CEZOS Spolka z ograniczona odpowiedzialnoscia, sp.k.".Trim(),
                    FormallyRegistered = false
                };
                case 6669: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Cineo Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 6678: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "WADAK GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 6717: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Red Lighting s.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 6906: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TMB".Trim(),
                    FormallyRegistered = false
                };
                case 7089: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PH Lightning AB".Trim(),
                    FormallyRegistered = false
                };
                case 7104: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ALS Piotr Przyklad".Trim(),
                    FormallyRegistered = false
                };
                case 7110: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Studio S Music City".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is filled here too, with the same leading word as the Company text.
                case 7296: return new EstaManEntry() {
                    Organisation = "Vehtec".Trim(),
                    Company = "Vehtec Tecnologia Ltda".Trim(),
                    FormallyRegistered = false
                };
                case 7821: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Moda Light".Trim(),
                    FormallyRegistered = false
                };
                case 7887: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Masiero s.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 7896: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Antari Lighting And Effects Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // Trim strips the trailing space after the final full stop.
                case 8201: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Zboxes Intelligent Technology (Shanghai) Co., Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 8209: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Gantom Lighting & Controls".Trim(),
                    FormallyRegistered = false
                };
                case 8319: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Padura Elektronik GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 8358: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ALADIN Architekturlicht GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 8365: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AZ e-lite Pte Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 8374: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Alkalite LED Technology Corp".Trim(),
                    FormallyRegistered = false
                };
                case 8377: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ARRI -- Arnold & Richter Cine Technik GmbH & Co. Betriebs KG".Trim(),
                    FormallyRegistered = false
                };
                case 8378: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AusChristmasLighting".Trim(),
                    FormallyRegistered = false
                };
                case 8481: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Brother,Brother & Sons Aps".Trim(),
                    FormallyRegistered = false
                };
                case 8482: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "BEGLEC NV".Trim(),
                    FormallyRegistered = false
                };
                case 8496: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Bart van Stiphout Electronics & Software".Trim(),
                    FormallyRegistered = false
                };
                case 8609: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Culture Crew bvba".Trim(),
                    FormallyRegistered = false
                };
                case 8612: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CHAUVET Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 8617: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CaptSystemes".Trim(),
                    FormallyRegistered = false
                };
                case 8627: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Coolon Pty Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 8628: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CHROMLECH".Trim(),
                    FormallyRegistered = false
                };
                case 8629: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ChromaCove LLC".Trim(),
                    FormallyRegistered = false
                };
                case 8712: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "C.I.M.E.S. (Conception Installation Maintenance En Eclairage & Sonorisation)".Trim(),
                    FormallyRegistered = false
                };
                case 8726: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "D-Light Designs, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 8738: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "D.E.F. Srl".Trim(),
                    FormallyRegistered = false
                };
                case 8740: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DAS Integrator Pte Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 8761: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Dream Solutions Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 8864: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "EAS SYSTEMS".Trim(),
                    FormallyRegistered = false
                };
                case 8870: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Elation Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 8873: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Engineering Solutions Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 8874: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "EUTRAC - Intelligent Lighting GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 8875: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "EVC".Trim(),
                    FormallyRegistered = false
                };
                case 8889: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Etherlight".Trim(),
                    FormallyRegistered = false
                };
                case 9015: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Focon Showtechnic".Trim(),
                    FormallyRegistered = false
                };
                case 9138: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Gekko Technology Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 9249: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HB-Laserkomponenten GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 9258: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hungaroflash".Trim(),
                    FormallyRegistered = false
                };
                case 9266: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Helvar Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 9328: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hale Microsystems LLC".Trim(),
                    FormallyRegistered = false
                };
                case 9379: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lighting Innovation Group AG".Trim(),
                    FormallyRegistered = false
                };
                case 9386: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "IT Ihme".Trim(),
                    FormallyRegistered = false
                };
                case 9761: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LEADER LIGHT s.r.o.".Trim(),
                    FormallyRegistered = false
                };
                case 9762: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LDDE Vertriebs Gmbh".Trim(),
                    FormallyRegistered = false
                };
                case 9763: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Leonh Hardware Enterprise Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 9764: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lisys Fenyrendszer Zrt.".Trim(),
                    FormallyRegistered = false
                };
                case 9766: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LLT Lichttechnik GmbH&CO.KG".Trim(),
                    FormallyRegistered = false
                };
                case 9776: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Laservision Pty Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 9778: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lehigh Electric Products".Trim(),
                    FormallyRegistered = false
                };
                case 9781: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LjusDesign AB".Trim(),
                    FormallyRegistered = false
                };
                case 9782: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lumonic Limited".Trim(),
                    FormallyRegistered = false
                };
                case 9783: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Loxone Electronics GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 9786: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lumenec Pty. Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 9788: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "I-Pix Digital Light Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 9890: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MEGATECHNICS Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 9908: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Milford Instruments Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 10020: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Nila Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 10036: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Nixer Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 10152: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Callegenix LLC".Trim(),
                    FormallyRegistered = false
                };
                case 10273: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Pioneer Corporation".Trim(),
                    FormallyRegistered = false
                };
                case 10278: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Peter Maes Technology".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space after BVBA is removed by Trim.
                case 10279: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Peternet Electronics BVBA ".Trim(),
                    FormallyRegistered = false
                };
                case 10281: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PR-Electronic".Trim(),
                    FormallyRegistered = false
                };
                case 10294: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Planungsbuero".Trim(),
                    FormallyRegistered = false
                };
                case 10465: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MTC maintronic GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 10535: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ROAL Electronics SpA".Trim(),
                    FormallyRegistered = false
                };
                case 10628: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Getlux Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 10649: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ALL-DO INTERNATIONAL CO., LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 10657: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sturdy Corporation".Trim(),
                    FormallyRegistered = false
                };
                case 10665: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SRS Light Design".Trim(),
                    FormallyRegistered = false
                };
                case 10666: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Steinigke Showtechnic GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 10674: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Selectron Bvba".Trim(),
                    FormallyRegistered = false
                };
                case 10676: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Showtec (Highlite International B.V.)".Trim(),
                    FormallyRegistered = false
                };
                case 10679: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sundrax, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 10680: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Spotlight s.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 10682: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "State Automation Pty Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 10728: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Stroytsirk LLC".Trim(),
                    FormallyRegistered = false
                };
                case 10789: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Thorn Lighting Limited".Trim(),
                    FormallyRegistered = false
                };
                case 10790: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Toni Maroni Gmb".Trim(),
                    FormallyRegistered = false
                };
                case 10923: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Urban Visuals & Effects Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 11048: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Visual Productions".Trim(),
                    FormallyRegistered = false
                };
                case 11170: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "WERPAX bvba".Trim(),
                    FormallyRegistered = false
                };
                case 11177: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "The White Rabbit Company, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 11188: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Williams Electronic Design Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 11290: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DMX4ALL GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 11306: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "XTBA".Trim(),
                    FormallyRegistered = false
                };
                case 11488: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lighting Services Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 11720: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Stellascapes".Trim(),
                    FormallyRegistered = false
                };
                case 12853: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "de koster Special Effects".Trim(),
                    FormallyRegistered = false
                };
                case 13105: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DMG Lumiere".Trim(),
                    FormallyRegistered = false
                };
                case 13106: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Teclumen s.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 13107: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "NightStarry Electronics Co., LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 13192: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Macostar International Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 13364: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Global Design Solutions, Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 13620: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Five4, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 13853: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lumishore Ltd. UK".Trim(),
                    FormallyRegistered = false
                };
                case 13880: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lumenpulse Lighting Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 14295: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lichttechnik & Sonderbau".Trim(),
                    FormallyRegistered = false
                };
                case 14341: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Yifeng Lighting Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 14342: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ACME EFFECTS LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 14440: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LanBolight Technology Co., LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 14472: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Fly Dragon Lighting Equipment Co.,ltd".Trim(),
                    FormallyRegistered = false
                };
                case 14474: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Yajiang (Yagang - Silver Star) Photoelectric Equipment Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 14903: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TheOlymp - Networking & InterNet Services".Trim(),
                    FormallyRegistered = false
                };
                case 15100: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Black Tank Engineering".Trim(),
                    FormallyRegistered = false
                };
                case 15120: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "NXP Semiconductors B.V.".Trim(),
                    FormallyRegistered = false
                };
                case 15240: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Eastar Electronic Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 15664: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "zactrack Lighting Technologies Gmbh".Trim(),
                    FormallyRegistered = false
                };
                case 16397: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Quasar Science LLC".Trim(),
                    FormallyRegistered = false
                };
                case 16465: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SAN JACK ANALOG HOUSE CO., LTD.".Trim(),
                    FormallyRegistered = false
                };
                case 16689: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Altman Stage Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 16705: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AVAB America, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 16706: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Filmgear, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 16707: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AC Lasers".Trim(),
                    FormallyRegistered = false
                };
                case 16708: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ADB - TTV Technologies nv".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space after srl.
                case 16709: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ADE ELETTRONICA srl ".Trim(),
                    FormallyRegistered = false
                };
                case 16710: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AUS FX".Trim(),
                    FormallyRegistered = false
                };
                case 16713: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Anidea Engineering, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 16716: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Artistic Licence Engineering Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 16717: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Amptown Lichttechnik GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 16718: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Anytronics Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 16720: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Apogee Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 16721: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Aquarii, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 16723: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Audio Scene".Trim(),
                    FormallyRegistered = false
                };
                case 16724: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Arnold Tang Productions".Trim(),
                    FormallyRegistered = false
                };
                case 16726: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Audio Visual Devices P/L".Trim(),
                    FormallyRegistered = false
                };
                case 16740: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Adelto Limited".Trim(),
                    FormallyRegistered = false
                };
                case 16748: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Alenco BV".Trim(),
                    FormallyRegistered = false
                };
                case 16754: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ARNOLD LICHTTECHNIK".Trim(),
                    FormallyRegistered = false
                };
                case 16755: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Astera LED Technology GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 16761: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AYRTON".Trim(),
                    FormallyRegistered = false
                };

                // Codes 16762 through 16960 have no case, so GetEntry(16800) returns the default
                // entry.
                case 16961: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "BECKHOFF Automation GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 16963: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Bill Coghill Company : Bill Coghill Design".Trim(),
                    FormallyRegistered = false
                };
                case 16965: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Bytecraft Entertainment Pty Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 16975: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "BOTEX".Trim(),
                    FormallyRegistered = false
                };
                case 16979: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Barco".Trim(),
                    FormallyRegistered = false
                };
                case 17058: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Birket Engineering, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 17185: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Design Partners of Canada".Trim(),
                    FormallyRegistered = false
                };
                case 17220: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CDCA Ltd.".Trim(),
                    FormallyRegistered = false
                };

                // Codes 17221 and 17222 have no case and resolve to the default Unknown entry.
                case 17223: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CAST Software".Trim(),
                    FormallyRegistered = false
                };
                case 17225: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "C.I.Tronics Lighting Designers Ltda".Trim(),
                    FormallyRegistered = false
                };
                case 17227: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Color Kinetics Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 17229: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Coemar Spa".Trim(),
                    FormallyRegistered = false
                };
                case 17232: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CLAY PAKY S.p.A".Trim(),
                    FormallyRegistered = false
                };
                case 17235: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Capricorn Software".Trim(),
                    FormallyRegistered = false
                };
                case 17236: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "City Theatrical, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 17240: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Connex GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 17257: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Cinetix Medien u. Interface GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 17263: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CODEM MUSIC S.r.l.".Trim(),
                    FormallyRegistered = false
                };

                // No case covers codes 17264 through 17472; GetEntry(17300) takes the default
                // branch.
                case 17473: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DIGITAL ART SYSTEM".Trim(),
                    FormallyRegistered = false
                };
                case 17474: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ELETTROLAB S.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 17475: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Claudio Dal Cero Engineering".Trim(),
                    FormallyRegistered = false
                };
                case 17476: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "D.O.M. Datenverarbeitung GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 17477: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Dezelectric Kft.".Trim(),
                    FormallyRegistered = false
                };
                case 17478: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Doug Fleenor Design, Inc.".Trim(),
                    FormallyRegistered = false
                };

                // Codes 17479 and 17480 have no case, so they return the default entry.
                case 17481: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Durand Interstellar, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 17484: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Dove Lighting Systems, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 17485: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Digimedia Multimedia Lighting Solutions".Trim(),
                    FormallyRegistered = false
                };
                case 17486: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DALCNET SRL".Trim(),
                    FormallyRegistered = false
                };
                case 17488: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DMXPROFI.EU GmbH i.G.".Trim(),
                    FormallyRegistered = false
                };
                case 17491: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Desheng Lighting Industrial Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 17494: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Devantech Ltd.".Trim(),
                    FormallyRegistered = false
                };

                case 17510: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DF elettronica s.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 17513: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Diamante Lighting Srl".Trim(),
                    FormallyRegistered = false
                };

                case 17722: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "E:cue Control GmbH".Trim(),
                    FormallyRegistered = false
                };
                // Organisation is filled with a short form, while Company holds a longer name.
                case 17729: return new EstaManEntry() {
                    Organisation = "ENGARTS".Trim(),
                    Company = "Engineering Arts".Trim(),
                    FormallyRegistered = false
                };
                case 17731: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "EC Elettronica Srl".Trim(),
                    FormallyRegistered = false
                };
                case 17732: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Electronics Diversified LLC".Trim(),
                    FormallyRegistered = false
                };
                case 17733: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "EastSun Technology Co. Ltd.".Trim(),
                    FormallyRegistered = false
                };

                // Codes 17734 through 17739 have no case and fall to the default branch.
                case 17740: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ingenieurbuero fuer Nachrichtentechnik in der Studio und Veranstaltungstechnik".Trim(),
                    FormallyRegistered = false
                };
                case 17741: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ELM Video Technology, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 17742: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ENTTEC Pty Ltd".Trim(),
                    FormallyRegistered = false
                };

                case 17746: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "EREA".Trim(),
                    FormallyRegistered = false
                };
                case 17747: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ERAL srl".Trim(),
                    FormallyRegistered = false
                };
                case 17748: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Entertainment Technology".Trim(),
                    FormallyRegistered = false
                };

                case 17763: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Les Eclairages Lou Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 17772: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Element Labs Inc.".Trim(),
                    FormallyRegistered = false
                };

                case 17969: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "OKEROAB AB".Trim(),
                    FormallyRegistered = false
                };
                case 17996: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Flashlight/Ampco Holding".Trim(),
                    FormallyRegistered = false
                };
                case 18006: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Flexvisual".Trim(),
                    FormallyRegistered = false
                };
                case 18008: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MAGIC FX B.V.".Trim(),
                    FormallyRegistered = false
                };
                case 18040: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Global Special Effects".Trim(),
                    FormallyRegistered = false
                };

                case 18244: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Goddard Design Co.".Trim(),
                    FormallyRegistered = false
                };
                case 18245: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GPE srl".Trim(),
                    FormallyRegistered = false
                };
                case 18247: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "G&G LED Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 18252: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "G-LEC Europe GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 18256: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DES".Trim(),
                    FormallyRegistered = false
                };
                case 18259: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Golden Sea Disco Light Manufacturer".Trim(),
                    FormallyRegistered = false
                };
                case 18284: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "General Luminaire (Shanghai) Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 18499: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Horizon Control Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 18500: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HxDx".Trim(),
                    FormallyRegistered = false
                };
                case 18501: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Howard Eaton Lighting Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 18508: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HBE Lighting Systems".Trim(),
                    FormallyRegistered = false
                };
                case 18511: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hollywood Controls Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 18518: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Enfis Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 18561: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Rena Electronica B.V.".Trim(),
                    FormallyRegistered = false
                };
                case 18753: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "inoage GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 18754: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "IBEX UK Limited".Trim(),
                    FormallyRegistered = false
                };
                case 18756: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ingham Designs".Trim(),
                    FormallyRegistered = false
                };
                case 18757: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Insta Elektro GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 18759: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "IGuzzini illuminazione spa".Trim(),
                    FormallyRegistered = false
                };
                case 18760: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ice House Productions".Trim(),
                    FormallyRegistered = false
                };
                case 18764: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "I-Lum".Trim(),
                    FormallyRegistered = false
                };
                case 18766: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Interactive Technologies, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 18768: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Interesting Products, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 18769: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "IQAir AG".Trim(),
                    FormallyRegistered = false
                };
                case 18770: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Invisible Rival Incorporated".Trim(),
                    FormallyRegistered = false
                };
                case 18771: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Integrated System Technologies Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 18772: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Integrated Theatre, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 18803: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Innovation Solutions Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 18993: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Joshua 1 Systems Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 19009: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "JANUS srl".Trim(),
                    FormallyRegistered = false
                };
                case 19010: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "JB-lighting GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 19016: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Gale Sampleton".Trim(),
                    FormallyRegistered = false
                };
                case 19020: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Johnsson Lighting Technologies AB".Trim(),
                    FormallyRegistered = false
                };
                case 19027: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "JSC 'MFG'".Trim(),
                    FormallyRegistered = false
                };
                case 19028: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "James Thomas Engineering".Trim(),
                    FormallyRegistered = false
                };
                case 19041: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Jands Pty Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 19148: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RVL techniek".Trim(),
                    FormallyRegistered = false
                };
                case 19266: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "KissBox".Trim(),
                    FormallyRegistered = false
                };
                case 19270: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Kino Flo, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 19276: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "KLH Electronics PLC".Trim(),
                    FormallyRegistered = false
                };
                case 19277: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "KMX Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 19285: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "kuwatec, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 19488: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LAM32 srl".Trim(),
                    FormallyRegistered = false
                };

                case 19521: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LaserAnimation Sollinger GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 19525: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Leviton Manufacturing Co., Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 19527: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LightGeist Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 19532: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LUMINEX Lighting Control Equipment bvba".Trim(),
                    FormallyRegistered = false
                };
                case 19533: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ultratec Special Effects".Trim(),
                    FormallyRegistered = false
                };
                case 19536: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LightProcessor Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 19538: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "High End Systems Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 19539: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Licht-, Steuer- und Schaltanlagenbau GmbH (LSS GmbH)".Trim(),
                    FormallyRegistered = false
                };
                case 19540: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Licht-Technik".Trim(),
                    FormallyRegistered = false
                };
                case 19541: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LumenRadio AB".Trim(),
                    FormallyRegistered = false
                };
                case 19542: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LEDValley Technologies Sdn Bhd".Trim(),
                    FormallyRegistered = false
                };
                case 19543: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LightWild LC".Trim(),
                    FormallyRegistered = false
                };
                case 19544: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lex Products Corp.".Trim(),
                    FormallyRegistered = false
                };
                case 19545: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Laser Technology Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 19546: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sumolight GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 19547: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LightLife, Gesellschaft fur audiovisuelle Erlebnisse mbH".Trim(),
                    FormallyRegistered = false
                };
                case 19556: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LED Team".Trim(),
                    FormallyRegistered = false
                };
                case 19557: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Legargeant and Associates".Trim(),
                    FormallyRegistered = false
                };
                case 19561: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LIGHTOLIER".Trim(),
                    FormallyRegistered = false
                };
                case 19564: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lampo Lighting Designers".Trim(),
                    FormallyRegistered = false
                };
                case 19571: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LSC Lighting Systems (Aust) Pty. Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 19676: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "acdc LED Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 19685: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LED Company s.r.o.".Trim(),
                    FormallyRegistered = false
                };

                // Codes 19686 through 19776 have no case; GetEntry(19700) returns Unknown.
                case 19777: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MA Lighting Technology GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 19778: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LAN Systems--Midibox project".Trim(),
                    FormallyRegistered = false
                };
                case 19780: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Les Generateurs de brouillard MDG Fog Generators Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 19788: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Mode Lighting (UK) Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 19792: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Martin Professional A/S".Trim(),
                    FormallyRegistered = false
                };
                case 19796: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "medien technik cords".Trim(),
                    FormallyRegistered = false
                };
                case 19798: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Avolites Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 19800: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MX design".Trim(),
                    FormallyRegistered = false
                };
                case 19809: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MARTINI S.p.A.".Trim(),
                    FormallyRegistered = false
                };
                case 19831: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Mueller Elektronik".Trim(),
                    FormallyRegistered = false
                };

                case 20033: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Company NA".Trim(),
                    FormallyRegistered = false
                };
                case 20042: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "NJD Electronics".Trim(),
                    FormallyRegistered = false
                };
                case 20044: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "NOVALIGHT S.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 20055: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AIM Northwest".Trim(),
                    FormallyRegistered = false
                };
                case 20073: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Niko".Trim(),
                    FormallyRegistered = false
                };

                case 20289: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Oase GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 20291: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Obsidian Controls".Trim(),
                    FormallyRegistered = false
                };
                case 20300: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DDS Elettronica".Trim(),
                    FormallyRegistered = false
                };
                case 20341: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Outsight Pty Ltd.".Trim(),
                    FormallyRegistered = false
                };

                case 20545: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Philips Entertainment Lighting Asia".Trim(),
                    FormallyRegistered = false
                };
                case 20547: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Pathway Connectivity Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 20556: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Peperoni Lighting-Solutions".Trim(),
                    FormallyRegistered = false
                };
                case 20557: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Peter Meyer Project Management Adviser GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 20561: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PDQ Manufacturing, Inc".Trim(),
                    FormallyRegistered = false
                };
                case 20562: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Production Resource Group".Trim(),
                    FormallyRegistered = false
                };
                case 20563: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Philips Selecon".Trim(),
                    FormallyRegistered = false
                };
                case 20568: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PXM s.c.".Trim(),
                    FormallyRegistered = false
                };
                case 20578: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LED, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 20581: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Peradise".Trim(),
                    FormallyRegistered = false
                };
                case 20582: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Pfannenberg GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 20584: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Philips Lighting BV".Trim(),
                    FormallyRegistered = false
                };
                case 20597: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Pulsar Light of Cambridge Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 20633: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Altec Di Esempio Marco".Trim(),
                    FormallyRegistered = false
                };

                case 20781: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DJPOWER ELECTRONIC STAGE LIGHTING FIXTURE FACTORY (GUANGZHOU)".Trim(),
                    FormallyRegistered = false
                };
                case 20809: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "JAP Optoelectronic Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 20813: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "QMAXZ lighting".Trim(),
                    FormallyRegistered = false
                };
                case 20819: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "QuickSilver Controls, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 20840: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Sunricher Technology Co.,Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 20844: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Quicklights".Trim(),
                    FormallyRegistered = false
                };
                case 20951: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Innovative Dimmers LLC".Trim(),
                    FormallyRegistered = false
                };

                case 21060: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Revolution Display".Trim(),
                    FormallyRegistered = false
                };
                case 21068: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Radical Lighting Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 21069: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RUIZ TECH".Trim(),
                    FormallyRegistered = false
                };
                case 21070: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RNC Systems Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 21072: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RootPath Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 21074: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RoscoLab Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 21075: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Robe Show Lighting s.r.o.".Trim(),
                    FormallyRegistered = false
                };

                case 21313: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Stage Technologies Limited".Trim(),
                    FormallyRegistered = false
                };
                case 21314: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Industrias Sola Basic S.A. de C.V.".Trim(),
                    FormallyRegistered = false
                };
                case 21315: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ocean Thin Films Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 21316: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Stardraw.com Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 21317: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Selador".Trim(),
                    FormallyRegistered = false
                };
                case 21318: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Synthe FX, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 21319: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SGM Technology For Lighting SPA".Trim(),
                    FormallyRegistered = false
                };
                case 21320: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Schreder".Trim(),
                    FormallyRegistered = false
                };
                case 21321: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Soundsculpture Incorporated".Trim(),
                    FormallyRegistered = false
                };
                case 21322: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SAS Productions".Trim(),
                    FormallyRegistered = false
                };
                case 21323: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SK-Software".Trim(),
                    FormallyRegistered = false
                };
                case 21324: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SOUNDLIGHT".Trim(),
                    FormallyRegistered = false
                };

                case 21326: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sand Network Systems".Trim(),
                    FormallyRegistered = false
                };
                case 21331: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Harper Exampleman".Trim(),
                    FormallyRegistered = false
                };
                case 21332: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Stagetronics Ltda".Trim(),
                    FormallyRegistered = false
                };

                case 21334: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "OOO SAMLIGHT".Trim(),
                    FormallyRegistered = false
                };

                case 21347: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SpaceCannon vH".Trim(),
                    FormallyRegistered = false
                };
                case 21352: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ShowCAD Control Systems Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 21356: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "StageLine Electronic".Trim(),
                    FormallyRegistered = false
                };
                case 21360: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Chroma-Q".Trim(),
                    FormallyRegistered = false
                };
                case 21364: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "STG-Beikirch Industrieelektronik + Sicherheitstechnik GmbH & Co. KG".Trim(),
                    FormallyRegistered = false
                };
                case 21366: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SV-wtu eU".Trim(),
                    FormallyRegistered = false
                };
                case 21367: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SWISSON AG".Trim(),
                    FormallyRegistered = false
                };

                case 21416: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Simon Tech".Trim(),
                    FormallyRegistered = false
                };
                case 21553: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AUTOLUX Handels- und ProduktionsgmbH".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space after the last word.
                case 21569: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TecArt Lighting ".Trim(),
                    FormallyRegistered = false
                };
                case 21572: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Technographic Displays Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 21573: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TESI Elettronica srl".Trim(),
                    FormallyRegistered = false
                };
                case 21580: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Tempest Lighting Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 21587: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TalentStorm Enterprises, Inc.".Trim(),
                    FormallyRegistered = false
                };
                // The Company text ends with a comma, which Trim keeps because it removes only
                // whitespace.
                case 21588: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "TamaTech Labo Company Ltd,".Trim(),
                    FormallyRegistered = false
                };

                case 21840: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "UP-LUX Eletronica Ltda.".Trim(),
                    FormallyRegistered = false
                };
                case 21845: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Martin Sukale Medientechnik GbR".Trim(),
                    FormallyRegistered = false
                };

                case 22092: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Vari-Lite, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 22097: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Vision Quest Lighting Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 22098: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Megapixel Visual Reality".Trim(),
                    FormallyRegistered = false
                };
                case 22099: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Viso Systems Aps".Trim(),
                    FormallyRegistered = false
                };
                case 22101: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen CAS VU Technologies Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };

                case 22340: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "W-DEV".Trim(),
                    FormallyRegistered = false
                };
                case 22342: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Wildfire, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 22343: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Wenger / JR Clancy".Trim(),
                    FormallyRegistered = false
                };
                case 22355: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Wireless Solution Sweden AB".Trim(),
                    FormallyRegistered = false
                };
                case 22361: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Wybron, Inc.".Trim(),
                    FormallyRegistered = false
                };

                case 22604: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "X-Laser".Trim(),
                    FormallyRegistered = false
                };
                case 22605: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Xtraordinary Musical Accolade Systems".Trim(),
                    FormallyRegistered = false
                };
                case 22616: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Illuminance Technologies".Trim(),
                    FormallyRegistered = false
                };
                case 22629: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "XENON ARCHITECTURAL LIGHTING".Trim(),
                    FormallyRegistered = false
                };
                case 22636: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Eurolumen (Shanghai) Lighting Co., LTD".Trim(),
                    FormallyRegistered = false
                };
                case 22637: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "www.doityourselfchristmas.com hobbyists".Trim(),
                    FormallyRegistered = false
                };
                case 22664: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Plsao Optoelectronics Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 23123: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Zingerli Show Engineering".Trim(),
                    FormallyRegistered = false
                };

                case 23616: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "OXO".Trim(),
                    FormallyRegistered = false
                };
                case 23980: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Mediatec Group".Trim(),
                    FormallyRegistered = false
                };
                case 24908: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Alektra AB".Trim(),
                    FormallyRegistered = false
                };
                case 24916: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Advatek Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 24932: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "AVID Labs".Trim(),
                    FormallyRegistered = false
                };
                case 24940: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Advanced Lighting Systems".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space after Ltd. is stripped by Trim.
                case 25088: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LUCITAG Ltd. ".Trim(),
                    FormallyRegistered = false
                };
                case 25089: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "NuDelta Digital, LLC".Trim(),
                    FormallyRegistered = false
                };
                case 25090: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ESCO Sp. z o.o.".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space, leaving a single word as Company.
                case 25091: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Flektor ".Trim(),
                    FormallyRegistered = false
                };
                case 25092: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen Absen Optoelectronic Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 25093: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Zhuhai Ltech Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 25094: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lighting Innovation Company, LLC".Trim(),
                    FormallyRegistered = false
                };
                // This literal contains a non-ASCII letter. Its UTF-8 encoding therefore takes
                // more bytes than the string has chars, which matters to any caller that sizes a
                // byte field from Company.Length.
                case 25203: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "B&S Elektronische Geräte GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 25410: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Mega Systems Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 25444: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "CDS advanced technology bv".Trim(),
                    FormallyRegistered = false
                };
                case 25626: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Heliospectra AB".Trim(),
                    FormallyRegistered = false
                };
                case 25697: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Digilin Australia".Trim(),
                    FormallyRegistered = false
                };
                case 25700: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Dangeross Design".Trim(),
                    FormallyRegistered = false
                };
                case 25708: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "dilitronics GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 25711: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "eldoLED BV".Trim(),
                    FormallyRegistered = false
                };
                // Organisation holds an upper-case form of the first word of the Company text.
                case 25785: return new EstaManEntry() {
                    Organisation = "FINELITE".Trim(),
                    Company = "Finelite, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 25922: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "eBrain GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 25927: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "euroGenie".Trim(),
                    FormallyRegistered = false
                };
                case 25964: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ELC lighting".Trim(),
                    FormallyRegistered = false
                };
                case 25971: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Environmental Lighting Solutions".Trim(),
                    FormallyRegistered = false
                };
                case 25972: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Electronic Theatre Controls, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 25974: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "eventa Aktiengesellschaft".Trim(),
                    FormallyRegistered = false
                };
                case 26180: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sunlab Technologies S.L.".Trim(),
                    FormallyRegistered = false
                };
                case 26221: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MAD-Effects".Trim(),
                    FormallyRegistered = false
                };
                case 26227: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Freescale Semiconductor U.K. Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 26454: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lumisia Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 26476: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "GLP German Light Products GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 26608: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Toshiba Lighting & Technology Corporation".Trim(),
                    FormallyRegistered = false
                };
                case 26646: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ChamberPlus Co., Ltd".Trim(),
                    FormallyRegistered = false
                };
                case 26724: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "James Embedded Systems Engineering (JESE Ltd)".Trim(),
                    FormallyRegistered = false
                };
                case 26725: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Hubbell Entertainment, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 26732: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HERA LED".Trim(),
                    FormallyRegistered = false
                };
                case 26956: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "iLight Technologies Inc".Trim(),
                    FormallyRegistered = false
                };
                case 26996: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ittermann electronic GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 27243: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "JPK Systems Limited".Trim(),
                    FormallyRegistered = false
                };
                case 27492: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Key Delfin".Trim(),
                    FormallyRegistered = false
                };
                case 27497: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Magical Fountain SA de CV (Magic Fountain)".Trim(),
                    FormallyRegistered = false
                };
                case 27630: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ephesus Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 27757: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Zumtobel Lighting GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 27768: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Claude Heintz Design".Trim(),
                    FormallyRegistered = false
                };
                case 27794: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ambra Elettronica s.r.l.".Trim(),
                    FormallyRegistered = false
                };
                case 28001: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MAL Effekt-Technik GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 28002: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "MBN GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 28003: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sein & Schein GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 28650: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Lumina Visual Productions".Trim(),
                    FormallyRegistered = false
                };
                case 28776: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Pharos Architectural Controls".Trim(),
                    FormallyRegistered = false
                };
                case 28784: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "SBT GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 28786: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Pr-Lighting Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 28792: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "PixelRange Inc.".Trim(),
                    FormallyRegistered = false
                };
                // Trim removes the trailing space after Inc.
                case 28912: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Pangolin Laser Systems, Inc. ".Trim(),
                    FormallyRegistered = false
                };
                case 29009: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "The Light Source, Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 29539: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Sean Christopher FX".Trim(),
                    FormallyRegistered = false
                };
                case 29541: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Ballantyne Strong Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 29548: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Strand Lighting Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 30564: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "WET".Trim(),
                    FormallyRegistered = false
                };
                case 30600: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DigitaLicht AG".Trim(),
                    FormallyRegistered = false
                };
                case 30734: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Mole-Richardson Co.".Trim(),
                    FormallyRegistered = false
                };
                case 30778: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Audiolux Devices LLC".Trim(),
                    FormallyRegistered = false
                };
                case 30828: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "XLN-t bvba".Trim(),
                    FormallyRegistered = false
                };
                case 30900: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "LED Flex Limited".Trim(),
                    FormallyRegistered = false
                };
                case 31164: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DC Reactive".Trim(),
                    FormallyRegistered = false
                };
                case 31344: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Open Lighting".Trim(),
                    FormallyRegistered = false
                };
                case 31392: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Anaren Inc.".Trim(),
                    FormallyRegistered = false
                };
                case 31515: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "DimLight Ltd.".Trim(),
                    FormallyRegistered = false
                };
                // The vertical bar is part of the Company text and is returned unchanged.
                case 32097: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "HMB|TEC GmbH".Trim(),
                    FormallyRegistered = false
                };
                case 32232: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Shenzhen LAMP Technology Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 32487: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Arthur Digital Solutions Kft".Trim(),
                    FormallyRegistered = false
                };
                case 32488: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Guangzhou Yingfeng Lighting Equipment Co., Ltd.".Trim(),
                    FormallyRegistered = false
                };
                case 32489: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Technology Kitchen".Trim(),
                    FormallyRegistered = false
                };
                // The trailing space after Engineering is removed by Trim.
                case 32490: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "Cartwright Engineering ".Trim(),
                    FormallyRegistered = false
                };
                case 32491: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "mylaserpage".Trim(),
                    FormallyRegistered = false
                };
                // This case and the fifteen after it, codes 32752 through 32767, all return
                // identical Company text. A caller mapping Company back to a code cannot recover
                // which of the sixteen codes was given.
                case 32752: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32753: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32754: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32755: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32756: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32757: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32758: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32759: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32760: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32761: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32762: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32763: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32764: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32765: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                case 32766: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                // Code 32767 ends the run of sixteen identical entries. Codes 32768 through 65534
                // have no case, so GetEntry(40000) returns the default entry.
                case 32767: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "RESERVED FOR PROTOTYPING/EXPERIMENTAL USE ONLY".Trim(),
                    FormallyRegistered = false
                };
                // 65535 is the largest value a ushort can hold, so this case covers the top end of
                // the parameter range. Its Company matches that of codes 0 and 4660, and
                // Organisation is left blank as in 4660.
                case 65535: return new EstaManEntry() {
                    Organisation = "".Trim(),
                    Company = "ESTA".Trim(),
                    FormallyRegistered = false
                };

                // Reached by every code without a case. Both fields are Unknown rather than blank,
                // so a caller can spot an unmatched code by comparing Company with Unknown. These
                // literals skip Trim because they have no surrounding whitespace.
                // FormallyRegistered is false, as in every other branch.
                default: return new EstaManEntry() {
                    Organisation = "Unknown",
                    Company = "Unknown",
                    FormallyRegistered = false
                };
            }
        }
    }
}
