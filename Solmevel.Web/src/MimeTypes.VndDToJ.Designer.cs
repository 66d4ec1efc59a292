namespace Solmevel.Web {
    public partial class MimeTypes {
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.denovo.fcselayout-link.
        /// </summary>
        public static string ApplicationVndDenovoFcselayoutLink {
            get {
                return ResourceManager.GetString("ApplicationVndDenovoFcselayoutLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.desmume.movie.
        /// </summary>
        public static string ApplicationVndDesmumeMovie {
            get {
                return ResourceManager.GetString("ApplicationVndDesmumeMovie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dir-bi.plate-dl-nosuffix.
        /// </summary>
        public static string ApplicationVndDirBiPlateDlNosuffix {
            get {
                return ResourceManager.GetString("ApplicationVndDirBiPlateDlNosuffix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dm.delegation+xml.
        /// </summary>
        public static string ApplicationVndDmDelegationXml {
            get {
                return ResourceManager.GetString("ApplicationVndDmDelegationXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dna.
        /// </summary>
        public static string ApplicationVndDna {
            get {
                return ResourceManager.GetString("ApplicationVndDna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.document+json.
        /// </summary>
        public static string ApplicationVndDocumentJson {
            get {
                return ResourceManager.GetString("ApplicationVndDocumentJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dolby.mobile.1.
        /// </summary>
        public static string ApplicationVndDolbyMobile1 {
            get {
                return ResourceManager.GetString("ApplicationVndDolbyMobile1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dolby.mobile.2.
        /// </summary>
        public static string ApplicationVndDolbyMobile2 {
            get {
                return ResourceManager.GetString("ApplicationVndDolbyMobile2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.doremir.scorecloud-binary-document.
        /// </summary>
        public static string ApplicationVndDoremirScorecloudBinaryDocument {
            get {
                return ResourceManager.GetString("ApplicationVndDoremirScorecloudBinaryDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dpgraph.
        /// </summary>
        public static string ApplicationVndDpgraph {
            get {
                return ResourceManager.GetString("ApplicationVndDpgraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dreamfactory.
        /// </summary>
        public static string ApplicationVndDreamfactory {
            get {
                return ResourceManager.GetString("ApplicationVndDreamfactory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dtg.local.
        /// </summary>
        public static string ApplicationVndDtgLocal {
            get {
                return ResourceManager.GetString("ApplicationVndDtgLocal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dtg.local.flash.
        /// </summary>
        public static string ApplicationVndDtgLocalFlash {
            get {
                return ResourceManager.GetString("ApplicationVndDtgLocalFlash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dtg.local.html.
        /// </summary>
        public static string ApplicationVndDtgLocalHtml {
            get {
                return ResourceManager.GetString("ApplicationVndDtgLocalHtml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.ait.
        /// </summary>
        public static string ApplicationVndDvbAit {
            get {
                return ResourceManager.GetString("ApplicationVndDvbAit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.dvbj.
        /// </summary>
        public static string ApplicationVndDvbDvbj {
            get {
                return ResourceManager.GetString("ApplicationVndDvbDvbj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.esgcontainer.
        /// </summary>
        public static string ApplicationVndDvbEsgcontainer {
            get {
                return ResourceManager.GetString("ApplicationVndDvbEsgcontainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.ipdcdftnotifaccess.
        /// </summary>
        public static string ApplicationVndDvbIpdcdftnotifaccess {
            get {
                return ResourceManager.GetString("ApplicationVndDvbIpdcdftnotifaccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.ipdcesgaccess.
        /// </summary>
        public static string ApplicationVndDvbIpdcesgaccess {
            get {
                return ResourceManager.GetString("ApplicationVndDvbIpdcesgaccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.ipdcesgaccess2.
        /// </summary>
        public static string ApplicationVndDvbIpdcesgaccess2 {
            get {
                return ResourceManager.GetString("ApplicationVndDvbIpdcesgaccess2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.ipdcesgpdd.
        /// </summary>
        public static string ApplicationVndDvbIpdcesgpdd {
            get {
                return ResourceManager.GetString("ApplicationVndDvbIpdcesgpdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.ipdcroaming.
        /// </summary>
        public static string ApplicationVndDvbIpdcroaming {
            get {
                return ResourceManager.GetString("ApplicationVndDvbIpdcroaming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.iptv.alfec-base.
        /// </summary>
        public static string ApplicationVndDvbIptvAlfecBase {
            get {
                return ResourceManager.GetString("ApplicationVndDvbIptvAlfecBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.iptv.alfec-enhancement.
        /// </summary>
        public static string ApplicationVndDvbIptvAlfecEnhancement {
            get {
                return ResourceManager.GetString("ApplicationVndDvbIptvAlfecEnhancement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.notif-aggregate-root+xml.
        /// </summary>
        public static string ApplicationVndDvbNotifAggregateRootXml {
            get {
                return ResourceManager.GetString("ApplicationVndDvbNotifAggregateRootXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.notif-container+xml.
        /// </summary>
        public static string ApplicationVndDvbNotifContainerXml {
            get {
                return ResourceManager.GetString("ApplicationVndDvbNotifContainerXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.notif-generic+xml.
        /// </summary>
        public static string ApplicationVndDvbNotifGenericXml {
            get {
                return ResourceManager.GetString("ApplicationVndDvbNotifGenericXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.notif-ia-msglist+xml.
        /// </summary>
        public static string ApplicationVndDvbNotifIaMsglistXml {
            get {
                return ResourceManager.GetString("ApplicationVndDvbNotifIaMsglistXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.notif-ia-registration-request+xml.
        /// </summary>
        public static string ApplicationVndDvbNotifIaRegistrationRequestXml {
            get {
                return ResourceManager.GetString("ApplicationVndDvbNotifIaRegistrationRequestXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.notif-ia-registration-response+xml.
        /// </summary>
        public static string ApplicationVndDvbNotifIaRegistrationResponseXml {
            get {
                return ResourceManager.GetString("ApplicationVndDvbNotifIaRegistrationResponseXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.notif-init+xml.
        /// </summary>
        public static string ApplicationVndDvbNotifInitXml {
            get {
                return ResourceManager.GetString("ApplicationVndDvbNotifInitXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.pfr.
        /// </summary>
        public static string ApplicationVndDvbPfr {
            get {
                return ResourceManager.GetString("ApplicationVndDvbPfr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dvb.service.
        /// </summary>
        public static string ApplicationVndDvbService {
            get {
                return ResourceManager.GetString("ApplicationVndDvbService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dxr.
        /// </summary>
        public static string ApplicationVndDxr {
            get {
                return ResourceManager.GetString("ApplicationVndDxr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dynageo.
        /// </summary>
        public static string ApplicationVndDynageo {
            get {
                return ResourceManager.GetString("ApplicationVndDynageo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dzr.
        /// </summary>
        public static string ApplicationVndDzr {
            get {
                return ResourceManager.GetString("ApplicationVndDzr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.easykaraoke.cdgdownload.
        /// </summary>
        public static string ApplicationVndEasykaraokeCdgdownload {
            get {
                return ResourceManager.GetString("ApplicationVndEasykaraokeCdgdownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ecdis-update.
        /// </summary>
        public static string ApplicationVndEcdisUpdate {
            get {
                return ResourceManager.GetString("ApplicationVndEcdisUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ecowin.chart.
        /// </summary>
        public static string ApplicationVndEcowinChart {
            get {
                return ResourceManager.GetString("ApplicationVndEcowinChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ecowin.filerequest.
        /// </summary>
        public static string ApplicationVndEcowinFilerequest {
            get {
                return ResourceManager.GetString("ApplicationVndEcowinFilerequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ecowin.fileupdate.
        /// </summary>
        public static string ApplicationVndEcowinFileupdate {
            get {
                return ResourceManager.GetString("ApplicationVndEcowinFileupdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ecowin.series.
        /// </summary>
        public static string ApplicationVndEcowinSeries {
            get {
                return ResourceManager.GetString("ApplicationVndEcowinSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ecowin.seriesrequest.
        /// </summary>
        public static string ApplicationVndEcowinSeriesrequest {
            get {
                return ResourceManager.GetString("ApplicationVndEcowinSeriesrequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ecowin.seriesupdate.
        /// </summary>
        public static string ApplicationVndEcowinSeriesupdate {
            get {
                return ResourceManager.GetString("ApplicationVndEcowinSeriesupdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.emclient.accessrequest+xml.
        /// </summary>
        public static string ApplicationVndEmclientAccessrequestXml {
            get {
                return ResourceManager.GetString("ApplicationVndEmclientAccessrequestXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.enliven.
        /// </summary>
        public static string ApplicationVndEnliven {
            get {
                return ResourceManager.GetString("ApplicationVndEnliven", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.eprints.data+xml.
        /// </summary>
        public static string ApplicationVndEprintsDataXml {
            get {
                return ResourceManager.GetString("ApplicationVndEprintsDataXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.epson.esf.
        /// </summary>
        public static string ApplicationVndEpsonEsf {
            get {
                return ResourceManager.GetString("ApplicationVndEpsonEsf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.epson.msf.
        /// </summary>
        public static string ApplicationVndEpsonMsf {
            get {
                return ResourceManager.GetString("ApplicationVndEpsonMsf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.epson.quickanime.
        /// </summary>
        public static string ApplicationVndEpsonQuickanime {
            get {
                return ResourceManager.GetString("ApplicationVndEpsonQuickanime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.epson.salt.
        /// </summary>
        public static string ApplicationVndEpsonSalt {
            get {
                return ResourceManager.GetString("ApplicationVndEpsonSalt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.epson.ssf.
        /// </summary>
        public static string ApplicationVndEpsonSsf {
            get {
                return ResourceManager.GetString("ApplicationVndEpsonSsf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ericsson.quickcall.
        /// </summary>
        public static string ApplicationVndEricssonQuickcall {
            get {
                return ResourceManager.GetString("ApplicationVndEricssonQuickcall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.eszigno3+xml.
        /// </summary>
        public static string ApplicationVndEszigno3Xml {
            get {
                return ResourceManager.GetString("ApplicationVndEszigno3Xml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.aoc+xml.
        /// </summary>
        public static string ApplicationVndEtsiAocXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiAocXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.asic-e+zip.
        /// </summary>
        public static string ApplicationVndEtsiAsicEZip {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiAsicEZip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.asic-s+zip.
        /// </summary>
        public static string ApplicationVndEtsiAsicSZip {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiAsicSZip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.cug+xml.
        /// </summary>
        public static string ApplicationVndEtsiCugXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiCugXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.iptvcommand+xml.
        /// </summary>
        public static string ApplicationVndEtsiIptvcommandXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiIptvcommandXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.iptvdiscovery+xml.
        /// </summary>
        public static string ApplicationVndEtsiIptvdiscoveryXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiIptvdiscoveryXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.iptvprofile+xml.
        /// </summary>
        public static string ApplicationVndEtsiIptvprofileXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiIptvprofileXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.iptvsad-bc+xml.
        /// </summary>
        public static string ApplicationVndEtsiIptvsadBcXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiIptvsadBcXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.iptvsad-cod+xml.
        /// </summary>
        public static string ApplicationVndEtsiIptvsadCodXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiIptvsadCodXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.iptvsad-npvr+xml.
        /// </summary>
        public static string ApplicationVndEtsiIptvsadNpvrXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiIptvsadNpvrXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.iptvservice+xml.
        /// </summary>
        public static string ApplicationVndEtsiIptvserviceXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiIptvserviceXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.iptvsync+xml.
        /// </summary>
        public static string ApplicationVndEtsiIptvsyncXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiIptvsyncXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.iptvueprofile+xml.
        /// </summary>
        public static string ApplicationVndEtsiIptvueprofileXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiIptvueprofileXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.mcid+xml.
        /// </summary>
        public static string ApplicationVndEtsiMcidXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiMcidXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.mheg5.
        /// </summary>
        public static string ApplicationVndEtsiMheg5 {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiMheg5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.overload-control-policy-dataset+xml.
        /// </summary>
        public static string ApplicationVndEtsiOverloadControlPolicyDatasetXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiOverloadControlPolicyDatasetXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.pstn+xml.
        /// </summary>
        public static string ApplicationVndEtsiPstnXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiPstnXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.sci+xml.
        /// </summary>
        public static string ApplicationVndEtsiSciXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiSciXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.simservs+xml.
        /// </summary>
        public static string ApplicationVndEtsiSimservsXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiSimservsXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.timestamp-token.
        /// </summary>
        public static string ApplicationVndEtsiTimestampToken {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiTimestampToken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.tsl.der.
        /// </summary>
        public static string ApplicationVndEtsiTslDer {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiTslDer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.etsi.tsl+xml.
        /// </summary>
        public static string ApplicationVndEtsiTslXml {
            get {
                return ResourceManager.GetString("ApplicationVndEtsiTslXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.eudora.data.
        /// </summary>
        public static string ApplicationVndEudoraData {
            get {
                return ResourceManager.GetString("ApplicationVndEudoraData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ezpix-album.
        /// </summary>
        public static string ApplicationVndEzpixAlbum {
            get {
                return ResourceManager.GetString("ApplicationVndEzpixAlbum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ezpix-package.
        /// </summary>
        public static string ApplicationVndEzpixPackage {
            get {
                return ResourceManager.GetString("ApplicationVndEzpixPackage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fdf.
        /// </summary>
        public static string ApplicationVndFdf {
            get {
                return ResourceManager.GetString("ApplicationVndFdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fdf.1.
        /// </summary>
        public static string ApplicationVndFdf1 {
            get {
                return ResourceManager.GetString("ApplicationVndFdf1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fdsn.mseed.
        /// </summary>
        public static string ApplicationVndFdsnMseed {
            get {
                return ResourceManager.GetString("ApplicationVndFdsnMseed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fdsn.seed.
        /// </summary>
        public static string ApplicationVndFdsnSeed {
            get {
                return ResourceManager.GetString("ApplicationVndFdsnSeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ffsns.
        /// </summary>
        public static string ApplicationVndFfsns {
            get {
                return ResourceManager.GetString("ApplicationVndFfsns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fints.
        /// </summary>
        public static string ApplicationVndFints {
            get {
                return ResourceManager.GetString("ApplicationVndFints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.flographit.
        /// </summary>
        public static string ApplicationVndFlographit {
            get {
                return ResourceManager.GetString("ApplicationVndFlographit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fluxtime.clip.
        /// </summary>
        public static string ApplicationVndFluxtimeClip {
            get {
                return ResourceManager.GetString("ApplicationVndFluxtimeClip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.font-fontforge-sfd.
        /// </summary>
        public static string ApplicationVndFontFontforgeSfd {
            get {
                return ResourceManager.GetString("ApplicationVndFontFontforgeSfd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.framemaker.
        /// </summary>
        public static string ApplicationVndFramemaker {
            get {
                return ResourceManager.GetString("ApplicationVndFramemaker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.frogans.fnc.
        /// </summary>
        public static string ApplicationVndFrogansFnc {
            get {
                return ResourceManager.GetString("ApplicationVndFrogansFnc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.frogans.ltf.
        /// </summary>
        public static string ApplicationVndFrogansLtf {
            get {
                return ResourceManager.GetString("ApplicationVndFrogansLtf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fsc.weblaunch.
        /// </summary>
        public static string ApplicationVndFscWeblaunch {
            get {
                return ResourceManager.GetString("ApplicationVndFscWeblaunch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fsecure.mobile.
        /// </summary>
        public static string ApplicationVndFSecureMobile {
            get {
                return ResourceManager.GetString("ApplicationVndFSecureMobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujitsu.oasys.
        /// </summary>
        public static string ApplicationVndFujitsuOasys {
            get {
                return ResourceManager.GetString("ApplicationVndFujitsuOasys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujitsu.oasys2.
        /// </summary>
        public static string ApplicationVndFujitsuOasys2 {
            get {
                return ResourceManager.GetString("ApplicationVndFujitsuOasys2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujitsu.oasys3.
        /// </summary>
        public static string ApplicationVndFujitsuOasys3 {
            get {
                return ResourceManager.GetString("ApplicationVndFujitsuOasys3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujitsu.oasysgp.
        /// </summary>
        public static string ApplicationVndFujitsuOasysgp {
            get {
                return ResourceManager.GetString("ApplicationVndFujitsuOasysgp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujitsu.oasysprs.
        /// </summary>
        public static string ApplicationVndFujitsuOasysprs {
            get {
                return ResourceManager.GetString("ApplicationVndFujitsuOasysprs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujixerox.art4.
        /// </summary>
        public static string ApplicationVndFujixeroxArt4 {
            get {
                return ResourceManager.GetString("ApplicationVndFujixeroxArt4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujixerox.art-ex.
        /// </summary>
        public static string ApplicationVndFujixeroxArtEx {
            get {
                return ResourceManager.GetString("ApplicationVndFujixeroxArtEx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujixerox.ddd.
        /// </summary>
        public static string ApplicationVndFujixeroxDdd {
            get {
                return ResourceManager.GetString("ApplicationVndFujixeroxDdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujixerox.docuworks.
        /// </summary>
        public static string ApplicationVndFujixeroxDocuworks {
            get {
                return ResourceManager.GetString("ApplicationVndFujixeroxDocuworks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujixerox.docuworks.binder.
        /// </summary>
        public static string ApplicationVndFujixeroxDocuworksBinder {
            get {
                return ResourceManager.GetString("ApplicationVndFujixeroxDocuworksBinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujixerox.docuworks.container.
        /// </summary>
        public static string ApplicationVndFujixeroxDocuworksContainer {
            get {
                return ResourceManager.GetString("ApplicationVndFujixeroxDocuworksContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fujixerox.hbpl.
        /// </summary>
        public static string ApplicationVndFujixeroxHbpl {
            get {
                return ResourceManager.GetString("ApplicationVndFujixeroxHbpl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fut-misnet.
        /// </summary>
        public static string ApplicationVndFutMisnet {
            get {
                return ResourceManager.GetString("ApplicationVndFutMisnet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.fuzzysheet.
        /// </summary>
        public static string ApplicationVndFuzzysheet {
            get {
                return ResourceManager.GetString("ApplicationVndFuzzysheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.genomatix.tuxedo.
        /// </summary>
        public static string ApplicationVndGenomatixTuxedo {
            get {
                return ResourceManager.GetString("ApplicationVndGenomatixTuxedo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.geocube+xml.
        /// </summary>
        public static string ApplicationVndGeocubeXml {
            get {
                return ResourceManager.GetString("ApplicationVndGeocubeXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.geogebra.file.
        /// </summary>
        public static string ApplicationVndGeogebraFile {
            get {
                return ResourceManager.GetString("ApplicationVndGeogebraFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.geogebra.tool.
        /// </summary>
        public static string ApplicationVndGeogebraTool {
            get {
                return ResourceManager.GetString("ApplicationVndGeogebraTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.geo+json.
        /// </summary>
        public static string ApplicationVndGeoJson {
            get {
                return ResourceManager.GetString("ApplicationVndGeoJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.geometry-explorer.
        /// </summary>
        public static string ApplicationVndGeometryExplorer {
            get {
                return ResourceManager.GetString("ApplicationVndGeometryExplorer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.geonext.
        /// </summary>
        public static string ApplicationVndGeonext {
            get {
                return ResourceManager.GetString("ApplicationVndGeonext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.geoplan.
        /// </summary>
        public static string ApplicationVndGeoplan {
            get {
                return ResourceManager.GetString("ApplicationVndGeoplan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.geospace.
        /// </summary>
        public static string ApplicationVndGeospace {
            get {
                return ResourceManager.GetString("ApplicationVndGeospace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.globalplatform.card-content-mgt.
        /// </summary>
        public static string ApplicationVndGlobalplatformCardContentMgt {
            get {
                return ResourceManager.GetString("ApplicationVndGlobalplatformCardContentMgt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.globalplatform.card-content-mgt-response.
        /// </summary>
        public static string ApplicationVndGlobalplatformCardContentMgtResponse {
            get {
                return ResourceManager.GetString("ApplicationVndGlobalplatformCardContentMgtResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.gmx.
        /// </summary>
        public static string ApplicationVndGmx {
            get {
                return ResourceManager.GetString("ApplicationVndGmx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.google-earth.kml+xml.
        /// </summary>
        public static string ApplicationVndGoogleEarthKmlXml {
            get {
                return ResourceManager.GetString("ApplicationVndGoogleEarthKmlXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.google-earth.kmz.
        /// </summary>
        public static string ApplicationVndGoogleEarthKmz {
            get {
                return ResourceManager.GetString("ApplicationVndGoogleEarthKmz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.grafeq.
        /// </summary>
        public static string ApplicationVndGrafeq {
            get {
                return ResourceManager.GetString("ApplicationVndGrafeq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.gridmp.
        /// </summary>
        public static string ApplicationVndGridmp {
            get {
                return ResourceManager.GetString("ApplicationVndGridmp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.groove-account.
        /// </summary>
        public static string ApplicationVndGrooveAccount {
            get {
                return ResourceManager.GetString("ApplicationVndGrooveAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.groove-help.
        /// </summary>
        public static string ApplicationVndGrooveHelp {
            get {
                return ResourceManager.GetString("ApplicationVndGrooveHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.groove-identity-message.
        /// </summary>
        public static string ApplicationVndGrooveIdentityMessage {
            get {
                return ResourceManager.GetString("ApplicationVndGrooveIdentityMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.groove-injector.
        /// </summary>
        public static string ApplicationVndGrooveInjector {
            get {
                return ResourceManager.GetString("ApplicationVndGrooveInjector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.groove-tool-message.
        /// </summary>
        public static string ApplicationVndGrooveToolMessage {
            get {
                return ResourceManager.GetString("ApplicationVndGrooveToolMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.groove-tool-template.
        /// </summary>
        public static string ApplicationVndGrooveToolTemplate {
            get {
                return ResourceManager.GetString("ApplicationVndGrooveToolTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.groove-vcard.
        /// </summary>
        public static string ApplicationVndGrooveVcard {
            get {
                return ResourceManager.GetString("ApplicationVndGrooveVcard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hal+json.
        /// </summary>
        public static string ApplicationVndHalJson {
            get {
                return ResourceManager.GetString("ApplicationVndHalJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hal+xml.
        /// </summary>
        public static string ApplicationVndHalXml {
            get {
                return ResourceManager.GetString("ApplicationVndHalXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.handheld-entertainment+xml.
        /// </summary>
        public static string ApplicationVndHandheldEntertainmentXml {
            get {
                return ResourceManager.GetString("ApplicationVndHandheldEntertainmentXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hbci.
        /// </summary>
        public static string ApplicationVndHbci {
            get {
                return ResourceManager.GetString("ApplicationVndHbci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hcl-bireports.
        /// </summary>
        public static string ApplicationVndHclBireports {
            get {
                return ResourceManager.GetString("ApplicationVndHclBireports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.heroku+json.
        /// </summary>
        public static string ApplicationVndHerokuJson {
            get {
                return ResourceManager.GetString("ApplicationVndHerokuJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hhe.lesson-player.
        /// </summary>
        public static string ApplicationVndHheLessonPlayer {
            get {
                return ResourceManager.GetString("ApplicationVndHheLessonPlayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hp-hpgl.
        /// </summary>
        public static string ApplicationVndHpHpgl {
            get {
                return ResourceManager.GetString("ApplicationVndHpHpgl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hp-hpid.
        /// </summary>
        public static string ApplicationVndHpHpid {
            get {
                return ResourceManager.GetString("ApplicationVndHpHpid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hp-hps.
        /// </summary>
        public static string ApplicationVndHpHps {
            get {
                return ResourceManager.GetString("ApplicationVndHpHps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hp-jlyt.
        /// </summary>
        public static string ApplicationVndHpJlyt {
            get {
                return ResourceManager.GetString("ApplicationVndHpJlyt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hp-pcl.
        /// </summary>
        public static string ApplicationVndHpPcl {
            get {
                return ResourceManager.GetString("ApplicationVndHpPcl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hp-pclxl.
        /// </summary>
        public static string ApplicationVndHpPclxl {
            get {
                return ResourceManager.GetString("ApplicationVndHpPclxl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.httphone.
        /// </summary>
        public static string ApplicationVndHttphone {
            get {
                return ResourceManager.GetString("ApplicationVndHttphone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hydrostatix.sof-data.
        /// </summary>
        public static string ApplicationVndHydrostatixSofData {
            get {
                return ResourceManager.GetString("ApplicationVndHydrostatixSofData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.hzn-3d-crossword.
        /// </summary>
        public static string ApplicationVndHzn3dCrossword {
            get {
                return ResourceManager.GetString("ApplicationVndHzn3dCrossword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ibm.afplinedata.
        /// </summary>
        public static string ApplicationVndIbmAfplinedata {
            get {
                return ResourceManager.GetString("ApplicationVndIbmAfplinedata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ibm.electronic-media.
        /// </summary>
        public static string ApplicationVndIbmElectronicMedia {
            get {
                return ResourceManager.GetString("ApplicationVndIbmElectronicMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ibm.minipay.
        /// </summary>
        public static string ApplicationVndIbmMinipay {
            get {
                return ResourceManager.GetString("ApplicationVndIbmMinipay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ibm.modcap.
        /// </summary>
        public static string ApplicationVndIbmModcap {
            get {
                return ResourceManager.GetString("ApplicationVndIbmModcap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ibm.rights-management.
        /// </summary>
        public static string ApplicationVndIbmRightsManagement {
            get {
                return ResourceManager.GetString("ApplicationVndIbmRightsManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ibm.secure-container.
        /// </summary>
        public static string ApplicationVndIbmSecureContainer {
            get {
                return ResourceManager.GetString("ApplicationVndIbmSecureContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.iccprofile.
        /// </summary>
        public static string ApplicationVndIccprofile {
            get {
                return ResourceManager.GetString("ApplicationVndIccprofile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ieee.1905.
        /// </summary>
        public static string ApplicationVndIeee1905 {
            get {
                return ResourceManager.GetString("ApplicationVndIeee1905", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.igloader.
        /// </summary>
        public static string ApplicationVndIgloader {
            get {
                return ResourceManager.GetString("ApplicationVndIgloader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.immervision-ivp.
        /// </summary>
        public static string ApplicationVndImmervisionIvp {
            get {
                return ResourceManager.GetString("ApplicationVndImmervisionIvp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.immervision-ivu.
        /// </summary>
        public static string ApplicationVndImmervisionIvu {
            get {
                return ResourceManager.GetString("ApplicationVndImmervisionIvu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ims.lis.v2.result+json.
        /// </summary>
        public static string ApplicationVndImsLisV2ResultJson {
            get {
                return ResourceManager.GetString("ApplicationVndImsLisV2ResultJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ims.lti.v2.toolconsumerprofile+json.
        /// </summary>
        public static string ApplicationVndImsLtiV2ToolconsumerprofileJson {
            get {
                return ResourceManager.GetString("ApplicationVndImsLtiV2ToolconsumerprofileJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ims.lti.v2.toolproxy.id+json.
        /// </summary>
        public static string ApplicationVndImsLtiV2ToolproxyIdJson {
            get {
                return ResourceManager.GetString("ApplicationVndImsLtiV2ToolproxyIdJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ims.lti.v2.toolproxy+json.
        /// </summary>
        public static string ApplicationVndImsLtiV2ToolproxyJson {
            get {
                return ResourceManager.GetString("ApplicationVndImsLtiV2ToolproxyJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ims.lti.v2.toolsettings+json.
        /// </summary>
        public static string ApplicationVndImsLtiV2ToolsettingsJson {
            get {
                return ResourceManager.GetString("ApplicationVndImsLtiV2ToolsettingsJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ims.lti.v2.toolsettings.simple+json.
        /// </summary>
        public static string ApplicationVndImsLtiV2ToolsettingsSimpleJson {
            get {
                return ResourceManager.GetString("ApplicationVndImsLtiV2ToolsettingsSimpleJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.informedcontrol.rms+xml.
        /// </summary>
        public static string ApplicationVndInformedcontrolRmsXml {
            get {
                return ResourceManager.GetString("ApplicationVndInformedcontrolRmsXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.informix-visionary.
        /// </summary>
        public static string ApplicationVndInformixVisionary {
            get {
                return ResourceManager.GetString("ApplicationVndInformixVisionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.infotech.project.
        /// </summary>
        public static string ApplicationVndInfotechProject {
            get {
                return ResourceManager.GetString("ApplicationVndInfotechProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.infotech.project+xml.
        /// </summary>
        public static string ApplicationVndInfotechProjectXml {
            get {
                return ResourceManager.GetString("ApplicationVndInfotechProjectXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.innopath.wamp.notification.
        /// </summary>
        public static string ApplicationVndInnopathWampNotification {
            get {
                return ResourceManager.GetString("ApplicationVndInnopathWampNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.insors.igm.
        /// </summary>
        public static string ApplicationVndInsorsIgm {
            get {
                return ResourceManager.GetString("ApplicationVndInsorsIgm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.intercon.formnet.
        /// </summary>
        public static string ApplicationVndInterconFormnet {
            get {
                return ResourceManager.GetString("ApplicationVndInterconFormnet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.intergeo.
        /// </summary>
        public static string ApplicationVndIntergeo {
            get {
                return ResourceManager.GetString("ApplicationVndIntergeo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.intertrust.digibox.
        /// </summary>
        public static string ApplicationVndIntertrustDigibox {
            get {
                return ResourceManager.GetString("ApplicationVndIntertrustDigibox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.intertrust.nncp.
        /// </summary>
        public static string ApplicationVndIntertrustNncp {
            get {
                return ResourceManager.GetString("ApplicationVndIntertrustNncp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.intu.qbo.
        /// </summary>
        public static string ApplicationVndIntuQbo {
            get {
                return ResourceManager.GetString("ApplicationVndIntuQbo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.intu.qfx.
        /// </summary>
        public static string ApplicationVndIntuQfx {
            get {
                return ResourceManager.GetString("ApplicationVndIntuQfx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.iptc.g2.catalogitem+xml.
        /// </summary>
        public static string ApplicationVndIptcG2CatalogitemXml {
            get {
                return ResourceManager.GetString("ApplicationVndIptcG2CatalogitemXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.iptc.g2.conceptitem+xml.
        /// </summary>
        public static string ApplicationVndIptcG2ConceptitemXml {
            get {
                return ResourceManager.GetString("ApplicationVndIptcG2ConceptitemXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.iptc.g2.knowledgeitem+xml.
        /// </summary>
        public static string ApplicationVndIptcG2KnowledgeitemXml {
            get {
                return ResourceManager.GetString("ApplicationVndIptcG2KnowledgeitemXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.iptc.g2.newsitem+xml.
        /// </summary>
        public static string ApplicationVndIptcG2NewsitemXml {
            get {
                return ResourceManager.GetString("ApplicationVndIptcG2NewsitemXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.iptc.g2.newsmessage+xml.
        /// </summary>
        public static string ApplicationVndIptcG2NewsmessageXml {
            get {
                return ResourceManager.GetString("ApplicationVndIptcG2NewsmessageXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.iptc.g2.packageitem+xml.
        /// </summary>
        public static string ApplicationVndIptcG2PackageitemXml {
            get {
                return ResourceManager.GetString("ApplicationVndIptcG2PackageitemXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.iptc.g2.planningitem+xml.
        /// </summary>
        public static string ApplicationVndIptcG2PlanningitemXml {
            get {
                return ResourceManager.GetString("ApplicationVndIptcG2PlanningitemXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ipunplugged.rcprofile.
        /// </summary>
        public static string ApplicationVndIpunpluggedRcprofile {
            get {
                return ResourceManager.GetString("ApplicationVndIpunpluggedRcprofile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.irepository.package+xml.
        /// </summary>
        public static string ApplicationVndIrepositoryPackageXml {
            get {
                return ResourceManager.GetString("ApplicationVndIrepositoryPackageXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.isac.fcs.
        /// </summary>
        public static string ApplicationVndIsacFcs {
            get {
                return ResourceManager.GetString("ApplicationVndIsacFcs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.is-xpr.
        /// </summary>
        public static string ApplicationVndIsXpr {
            get {
                return ResourceManager.GetString("ApplicationVndIsXpr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.jam.
        /// </summary>
        public static string ApplicationVndJam {
            get {
                return ResourceManager.GetString("ApplicationVndJam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.japannet-directory-service.
        /// </summary>
        public static string ApplicationVndJapannetDirectoryService {
            get {
                return ResourceManager.GetString("ApplicationVndJapannetDirectoryService", resourceCulture);
            }
        }
    }
}
