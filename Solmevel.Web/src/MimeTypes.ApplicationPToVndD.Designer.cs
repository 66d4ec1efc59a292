namespace Solmevel.Web {
    public partial class MimeTypes {
        
        /// <summary>
        ///   Looks up a localized string similar to application/pkcs7-mime.
        /// </summary>
        public static string ApplicationPkcs7Mime {
            get {
                return ResourceManager.GetString("ApplicationPkcs7Mime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pkcs7-signature.
        /// </summary>
        public static string ApplicationPkcs7Signature {
            get {
                return ResourceManager.GetString("ApplicationPkcs7Signature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pkcs8.
        /// </summary>
        public static string ApplicationPkcs8 {
            get {
                return ResourceManager.GetString("ApplicationPkcs8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pkcs-crl.
        /// </summary>
        public static string ApplicationPkcsCrl {
            get {
                return ResourceManager.GetString("ApplicationPkcsCrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pkix-attr-cert.
        /// </summary>
        public static string ApplicationPkixAttrCert {
            get {
                return ResourceManager.GetString("ApplicationPkixAttrCert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pkix-cert.
        /// </summary>
        public static string ApplicationPkixCert {
            get {
                return ResourceManager.GetString("ApplicationPkixCert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pkixcmp.
        /// </summary>
        public static string ApplicationPkixcmp {
            get {
                return ResourceManager.GetString("ApplicationPkixcmp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pkix-crl.
        /// </summary>
        public static string ApplicationPkixCrl {
            get {
                return ResourceManager.GetString("ApplicationPkixCrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pkix-pkipath.
        /// </summary>
        public static string ApplicationPkixPkipath {
            get {
                return ResourceManager.GetString("ApplicationPkixPkipath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/plain.
        /// </summary>
        public static string ApplicationPlain {
            get {
                return ResourceManager.GetString("ApplicationPlain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pls+xml.
        /// </summary>
        public static string ApplicationPlsXml {
            get {
                return ResourceManager.GetString("ApplicationPlsXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/poc-settings+xml.
        /// </summary>
        public static string ApplicationPocSettingsXml {
            get {
                return ResourceManager.GetString("ApplicationPocSettingsXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/postscript.
        /// </summary>
        public static string ApplicationPostscript {
            get {
                return ResourceManager.GetString("ApplicationPostscript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/powerpoint.
        /// </summary>
        public static string ApplicationPowerpoint {
            get {
                return ResourceManager.GetString("ApplicationPowerpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pro_eng.
        /// </summary>
        public static string ApplicationProEng {
            get {
                return ResourceManager.GetString("ApplicationProEng", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/provenance+xml.
        /// </summary>
        public static string ApplicationProvenanceXml {
            get {
                return ResourceManager.GetString("ApplicationProvenanceXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/prs.alvestrand.titrax-sheet.
        /// </summary>
        public static string ApplicationPrsAlvestrandTitraxSheet {
            get {
                return ResourceManager.GetString("ApplicationPrsAlvestrandTitraxSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/prs.cww.
        /// </summary>
        public static string ApplicationPrsCww {
            get {
                return ResourceManager.GetString("ApplicationPrsCww", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/prs.hpub+zip.
        /// </summary>
        public static string ApplicationPrsHpubZip {
            get {
                return ResourceManager.GetString("ApplicationPrsHpubZip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/prs.nprend.
        /// </summary>
        public static string ApplicationPrsNprend {
            get {
                return ResourceManager.GetString("ApplicationPrsNprend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/prs.plucker.
        /// </summary>
        public static string ApplicationPrsPlucker {
            get {
                return ResourceManager.GetString("ApplicationPrsPlucker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/prs.rdf-xml-crypt.
        /// </summary>
        public static string ApplicationPrsRdfXmlCrypt {
            get {
                return ResourceManager.GetString("ApplicationPrsRdfXmlCrypt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/prs.xsf+xml.
        /// </summary>
        public static string ApplicationPrsXsfXml {
            get {
                return ResourceManager.GetString("ApplicationPrsXsfXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/pskc+xml.
        /// </summary>
        public static string ApplicationPskcXml {
            get {
                return ResourceManager.GetString("ApplicationPskcXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/qsig.
        /// </summary>
        public static string ApplicationQsig {
            get {
                return ResourceManager.GetString("ApplicationQsig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/raptorfec.
        /// </summary>
        public static string ApplicationRaptorfec {
            get {
                return ResourceManager.GetString("ApplicationRaptorfec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rdf+xml.
        /// </summary>
        public static string ApplicationRdfXml {
            get {
                return ResourceManager.GetString("ApplicationRdfXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/reginfo+xml.
        /// </summary>
        public static string ApplicationReginfoXml {
            get {
                return ResourceManager.GetString("ApplicationReginfoXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/relax-ng-compact-syntax.
        /// </summary>
        public static string ApplicationRelaxNgCompactSyntax {
            get {
                return ResourceManager.GetString("ApplicationRelaxNgCompactSyntax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/remote-printing.
        /// </summary>
        public static string ApplicationRemotePrinting {
            get {
                return ResourceManager.GetString("ApplicationRemotePrinting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/reputon+json.
        /// </summary>
        public static string ApplicationReputonJson {
            get {
                return ResourceManager.GetString("ApplicationReputonJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/resource-lists-diff+xml.
        /// </summary>
        public static string ApplicationResourceListsDiffXml {
            get {
                return ResourceManager.GetString("ApplicationResourceListsDiffXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/resource-lists+xml.
        /// </summary>
        public static string ApplicationResourceListsXml {
            get {
                return ResourceManager.GetString("ApplicationResourceListsXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/ringing-tones.
        /// </summary>
        public static string ApplicationRingingTones {
            get {
                return ResourceManager.GetString("ApplicationRingingTones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/riscos.
        /// </summary>
        public static string ApplicationRiscos {
            get {
                return ResourceManager.GetString("ApplicationRiscos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rlmi+xml.
        /// </summary>
        public static string ApplicationRlmiXml {
            get {
                return ResourceManager.GetString("ApplicationRlmiXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rls-services+xml.
        /// </summary>
        public static string ApplicationRlsServicesXml {
            get {
                return ResourceManager.GetString("ApplicationRlsServicesXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rpki-ghostbusters.
        /// </summary>
        public static string ApplicationRpkiGhostbusters {
            get {
                return ResourceManager.GetString("ApplicationRpkiGhostbusters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rpki-manifest.
        /// </summary>
        public static string ApplicationRpkiManifest {
            get {
                return ResourceManager.GetString("ApplicationRpkiManifest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rpki-roa.
        /// </summary>
        public static string ApplicationRpkiRoa {
            get {
                return ResourceManager.GetString("ApplicationRpkiRoa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rpki-updown.
        /// </summary>
        public static string ApplicationRpkiUpdown {
            get {
                return ResourceManager.GetString("ApplicationRpkiUpdown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rtf.
        /// </summary>
        public static string ApplicationRtf {
            get {
                return ResourceManager.GetString("ApplicationRtf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rtploopback.
        /// </summary>
        public static string ApplicationRtploopback {
            get {
                return ResourceManager.GetString("ApplicationRtploopback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/rtx.
        /// </summary>
        public static string ApplicationRtx {
            get {
                return ResourceManager.GetString("ApplicationRtx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/samlassertion+xml.
        /// </summary>
        public static string ApplicationSamlassertionXml {
            get {
                return ResourceManager.GetString("ApplicationSamlassertionXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/samlmetadata+xml.
        /// </summary>
        public static string ApplicationSamlmetadataXml {
            get {
                return ResourceManager.GetString("ApplicationSamlmetadataXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sbml+xml.
        /// </summary>
        public static string ApplicationSbmlXml {
            get {
                return ResourceManager.GetString("ApplicationSbmlXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/scaip+xml.
        /// </summary>
        public static string ApplicationScaipXml {
            get {
                return ResourceManager.GetString("ApplicationScaipXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/scvp-cv-request.
        /// </summary>
        public static string ApplicationScvpCvRequest {
            get {
                return ResourceManager.GetString("ApplicationScvpCvRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/scvp-cv-response.
        /// </summary>
        public static string ApplicationScvpCvResponse {
            get {
                return ResourceManager.GetString("ApplicationScvpCvResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/scvp-vp-request.
        /// </summary>
        public static string ApplicationScvpVpRequest {
            get {
                return ResourceManager.GetString("ApplicationScvpVpRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/scvp-vp-response.
        /// </summary>
        public static string ApplicationScvpVpResponse {
            get {
                return ResourceManager.GetString("ApplicationScvpVpResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sdp.
        /// </summary>
        public static string ApplicationSdp {
            get {
                return ResourceManager.GetString("ApplicationSdp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sea.
        /// </summary>
        public static string ApplicationSea {
            get {
                return ResourceManager.GetString("ApplicationSea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sep-exi.
        /// </summary>
        public static string ApplicationSepExi {
            get {
                return ResourceManager.GetString("ApplicationSepExi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sep+xml.
        /// </summary>
        public static string ApplicationSepXml {
            get {
                return ResourceManager.GetString("ApplicationSepXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/session-info.
        /// </summary>
        public static string ApplicationSessionInfo {
            get {
                return ResourceManager.GetString("ApplicationSessionInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/set.
        /// </summary>
        public static string ApplicationSet {
            get {
                return ResourceManager.GetString("ApplicationSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/set-payment.
        /// </summary>
        public static string ApplicationSetPayment {
            get {
                return ResourceManager.GetString("ApplicationSetPayment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/set-payment-initiation.
        /// </summary>
        public static string ApplicationSetPaymentInitiation {
            get {
                return ResourceManager.GetString("ApplicationSetPaymentInitiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/set-registration.
        /// </summary>
        public static string ApplicationSetRegistration {
            get {
                return ResourceManager.GetString("ApplicationSetRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/set-registration-initiation.
        /// </summary>
        public static string ApplicationSetRegistrationInitiation {
            get {
                return ResourceManager.GetString("ApplicationSetRegistrationInitiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sgml.
        /// </summary>
        public static string ApplicationSgml {
            get {
                return ResourceManager.GetString("ApplicationSgml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sgml-open-catalog.
        /// </summary>
        public static string ApplicationSgmlOpenCatalog {
            get {
                return ResourceManager.GetString("ApplicationSgmlOpenCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/shf+xml.
        /// </summary>
        public static string ApplicationShfXml {
            get {
                return ResourceManager.GetString("ApplicationShfXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sieve.
        /// </summary>
        public static string ApplicationSieve {
            get {
                return ResourceManager.GetString("ApplicationSieve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/simple-filter+xml.
        /// </summary>
        public static string ApplicationSimpleFilterXml {
            get {
                return ResourceManager.GetString("ApplicationSimpleFilterXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/simple-message-summary.
        /// </summary>
        public static string ApplicationSimpleMessageSummary {
            get {
                return ResourceManager.GetString("ApplicationSimpleMessageSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/simplesymbolcontainer.
        /// </summary>
        public static string ApplicationSimplesymbolcontainer {
            get {
                return ResourceManager.GetString("ApplicationSimplesymbolcontainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sla.
        /// </summary>
        public static string ApplicationSla {
            get {
                return ResourceManager.GetString("ApplicationSla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/slate.
        /// </summary>
        public static string ApplicationSlate {
            get {
                return ResourceManager.GetString("ApplicationSlate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/smil.
        /// </summary>
        public static string ApplicationSmil {
            get {
                return ResourceManager.GetString("ApplicationSmil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/smil+xml.
        /// </summary>
        public static string ApplicationSmilXml {
            get {
                return ResourceManager.GetString("ApplicationSmilXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/smpte336m.
        /// </summary>
        public static string ApplicationSmpte336m {
            get {
                return ResourceManager.GetString("ApplicationSmpte336m", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/soap+fastinfoset.
        /// </summary>
        public static string ApplicationSoapFastinfoset {
            get {
                return ResourceManager.GetString("ApplicationSoapFastinfoset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/soap+xml.
        /// </summary>
        public static string ApplicationSoapXml {
            get {
                return ResourceManager.GetString("ApplicationSoapXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/solids.
        /// </summary>
        public static string ApplicationSolids {
            get {
                return ResourceManager.GetString("ApplicationSolids", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sounder.
        /// </summary>
        public static string ApplicationSounder {
            get {
                return ResourceManager.GetString("ApplicationSounder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/spirits-event+xml.
        /// </summary>
        public static string ApplicationSpiritsEventXml {
            get {
                return ResourceManager.GetString("ApplicationSpiritsEventXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sql.
        /// </summary>
        public static string ApplicationSql {
            get {
                return ResourceManager.GetString("ApplicationSql", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/srgs.
        /// </summary>
        public static string ApplicationSrgs {
            get {
                return ResourceManager.GetString("ApplicationSrgs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/srgs+xml.
        /// </summary>
        public static string ApplicationSrgsXml {
            get {
                return ResourceManager.GetString("ApplicationSrgsXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/sru+xml.
        /// </summary>
        public static string ApplicationSruXml {
            get {
                return ResourceManager.GetString("ApplicationSruXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/ssml+xml.
        /// </summary>
        public static string ApplicationSsmlXml {
            get {
                return ResourceManager.GetString("ApplicationSsmlXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/step.
        /// </summary>
        public static string ApplicationStep {
            get {
                return ResourceManager.GetString("ApplicationStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/streamingmedia.
        /// </summary>
        public static string ApplicationStreamingmedia {
            get {
                return ResourceManager.GetString("ApplicationStreamingmedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-apex-update.
        /// </summary>
        public static string ApplicationTampApexUpdate {
            get {
                return ResourceManager.GetString("ApplicationTampApexUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-apex-update-confirm.
        /// </summary>
        public static string ApplicationTampApexUpdateConfirm {
            get {
                return ResourceManager.GetString("ApplicationTampApexUpdateConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-community-update.
        /// </summary>
        public static string ApplicationTampCommunityUpdate {
            get {
                return ResourceManager.GetString("ApplicationTampCommunityUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-community-update-confirm.
        /// </summary>
        public static string ApplicationTampCommunityUpdateConfirm {
            get {
                return ResourceManager.GetString("ApplicationTampCommunityUpdateConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-error.
        /// </summary>
        public static string ApplicationTampError {
            get {
                return ResourceManager.GetString("ApplicationTampError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-sequence-adjust.
        /// </summary>
        public static string ApplicationTampSequenceAdjust {
            get {
                return ResourceManager.GetString("ApplicationTampSequenceAdjust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-sequence-adjust-confirm.
        /// </summary>
        public static string ApplicationTampSequenceAdjustConfirm {
            get {
                return ResourceManager.GetString("ApplicationTampSequenceAdjustConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-status-query.
        /// </summary>
        public static string ApplicationTampStatusQuery {
            get {
                return ResourceManager.GetString("ApplicationTampStatusQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-status-response.
        /// </summary>
        public static string ApplicationTampStatusResponse {
            get {
                return ResourceManager.GetString("ApplicationTampStatusResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-update.
        /// </summary>
        public static string ApplicationTampUpdate {
            get {
                return ResourceManager.GetString("ApplicationTampUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tamp-update-confirm.
        /// </summary>
        public static string ApplicationTampUpdateConfirm {
            get {
                return ResourceManager.GetString("ApplicationTampUpdateConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tei+xml.
        /// </summary>
        public static string ApplicationTeiXml {
            get {
                return ResourceManager.GetString("ApplicationTeiXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/thraud+xml.
        /// </summary>
        public static string ApplicationThraudXml {
            get {
                return ResourceManager.GetString("ApplicationThraudXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/timestamped-data.
        /// </summary>
        public static string ApplicationTimestampedData {
            get {
                return ResourceManager.GetString("ApplicationTimestampedData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/timestamp-query.
        /// </summary>
        public static string ApplicationTimestampQuery {
            get {
                return ResourceManager.GetString("ApplicationTimestampQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/timestamp-reply.
        /// </summary>
        public static string ApplicationTimestampReply {
            get {
                return ResourceManager.GetString("ApplicationTimestampReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/toolbook.
        /// </summary>
        public static string ApplicationToolbook {
            get {
                return ResourceManager.GetString("ApplicationToolbook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/ttml+xml.
        /// </summary>
        public static string ApplicationTtmlXml {
            get {
                return ResourceManager.GetString("ApplicationTtmlXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/tve-trigger.
        /// </summary>
        public static string ApplicationTveTrigger {
            get {
                return ResourceManager.GetString("ApplicationTveTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/ulpfec.
        /// </summary>
        public static string ApplicationUlpfec {
            get {
                return ResourceManager.GetString("ApplicationUlpfec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/urc-grpsheet+xml.
        /// </summary>
        public static string ApplicationUrcGrpsheetXml {
            get {
                return ResourceManager.GetString("ApplicationUrcGrpsheetXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/urc-ressheet+xml.
        /// </summary>
        public static string ApplicationUrcRessheetXml {
            get {
                return ResourceManager.GetString("ApplicationUrcRessheetXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/urc-targetdesc+xml.
        /// </summary>
        public static string ApplicationUrcTargetdescXml {
            get {
                return ResourceManager.GetString("ApplicationUrcTargetdescXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/urc-uisocketdesc+xml.
        /// </summary>
        public static string ApplicationUrcUisocketdescXml {
            get {
                return ResourceManager.GetString("ApplicationUrcUisocketdescXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vcard+json.
        /// </summary>
        public static string ApplicationVcardJson {
            get {
                return ResourceManager.GetString("ApplicationVcardJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vcard+xml.
        /// </summary>
        public static string ApplicationVcardXml {
            get {
                return ResourceManager.GetString("ApplicationVcardXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vda.
        /// </summary>
        public static string ApplicationVda {
            get {
                return ResourceManager.GetString("ApplicationVda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vemmi.
        /// </summary>
        public static string ApplicationVemmi {
            get {
                return ResourceManager.GetString("ApplicationVemmi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.3gpp2.bcmcsinfo+xml.
        /// </summary>
        public static string ApplicationVnd3gpp2BcmcsinfoXml {
            get {
                return ResourceManager.GetString("ApplicationVnd3gpp2BcmcsinfoXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.3gpp2.sms.
        /// </summary>
        public static string ApplicationVnd3gpp2Sms {
            get {
                return ResourceManager.GetString("ApplicationVnd3gpp2Sms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.3gpp2.tcap.
        /// </summary>
        public static string ApplicationVnd3gpp2Tcap {
            get {
                return ResourceManager.GetString("ApplicationVnd3gpp2Tcap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.3gpp.bsf+xml.
        /// </summary>
        public static string ApplicationVnd3gppBsfXml {
            get {
                return ResourceManager.GetString("ApplicationVnd3gppBsfXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.3gpp.pic-bw-large.
        /// </summary>
        public static string ApplicationVnd3gppPicBwLarge {
            get {
                return ResourceManager.GetString("ApplicationVnd3gppPicBwLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.3gpp.pic-bw-small.
        /// </summary>
        public static string ApplicationVnd3gppPicBwSmall {
            get {
                return ResourceManager.GetString("ApplicationVnd3gppPicBwSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.3gpp.pic-bw-var.
        /// </summary>
        public static string ApplicationVnd3gppPicBwVar {
            get {
                return ResourceManager.GetString("ApplicationVnd3gppPicBwVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.3gpp.sms.
        /// </summary>
        public static string ApplicationVnd3gppSms {
            get {
                return ResourceManager.GetString("ApplicationVnd3gppSms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.3m.post-it-notes.
        /// </summary>
        public static string ApplicationVnd3mPostItNotes {
            get {
                return ResourceManager.GetString("ApplicationVnd3mPostItNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.accpac.simply.aso.
        /// </summary>
        public static string ApplicationVndAccpacSimplyAso {
            get {
                return ResourceManager.GetString("ApplicationVndAccpacSimplyAso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.accpac.simply.imp.
        /// </summary>
        public static string ApplicationVndAccpacSimplyImp {
            get {
                return ResourceManager.GetString("ApplicationVndAccpacSimplyImp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.acucobol.
        /// </summary>
        public static string ApplicationVndAcucobol {
            get {
                return ResourceManager.GetString("ApplicationVndAcucobol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.acucorp.
        /// </summary>
        public static string ApplicationVndAcucorp {
            get {
                return ResourceManager.GetString("ApplicationVndAcucorp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.adobe.flash.movie.
        /// </summary>
        public static string ApplicationVndAdobeFlashMovie {
            get {
                return ResourceManager.GetString("ApplicationVndAdobeFlashMovie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.adobe.formscentral.fcdt.
        /// </summary>
        public static string ApplicationVndAdobeFormscentralFcdt {
            get {
                return ResourceManager.GetString("ApplicationVndAdobeFormscentralFcdt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.adobe.fxp.
        /// </summary>
        public static string ApplicationVndAdobeFxp {
            get {
                return ResourceManager.GetString("ApplicationVndAdobeFxp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.adobe.partial-upload.
        /// </summary>
        public static string ApplicationVndAdobePartialUpload {
            get {
                return ResourceManager.GetString("ApplicationVndAdobePartialUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.adobe.xdp+xml.
        /// </summary>
        public static string ApplicationVndAdobeXdpXml {
            get {
                return ResourceManager.GetString("ApplicationVndAdobeXdpXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.adobe.xfdf.
        /// </summary>
        public static string ApplicationVndAdobeXfdf {
            get {
                return ResourceManager.GetString("ApplicationVndAdobeXfdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.aether.imp.
        /// </summary>
        public static string ApplicationVndAetherImp {
            get {
                return ResourceManager.GetString("ApplicationVndAetherImp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ah-barcode.
        /// </summary>
        public static string ApplicationVndAhBarcode {
            get {
                return ResourceManager.GetString("ApplicationVndAhBarcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ahead.space.
        /// </summary>
        public static string ApplicationVndAheadSpace {
            get {
                return ResourceManager.GetString("ApplicationVndAheadSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.airzip.filesecure.azf.
        /// </summary>
        public static string ApplicationVndAirzipFilesecureAzf {
            get {
                return ResourceManager.GetString("ApplicationVndAirzipFilesecureAzf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.airzip.filesecure.azs.
        /// </summary>
        public static string ApplicationVndAirzipFilesecureAzs {
            get {
                return ResourceManager.GetString("ApplicationVndAirzipFilesecureAzs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.americandynamics.acc.
        /// </summary>
        public static string ApplicationVndAmericandynamicsAcc {
            get {
                return ResourceManager.GetString("ApplicationVndAmericandynamicsAcc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.amiga.ami.
        /// </summary>
        public static string ApplicationVndAmigaAmi {
            get {
                return ResourceManager.GetString("ApplicationVndAmigaAmi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.amundsen.maze+xml.
        /// </summary>
        public static string ApplicationVndAmundsenMazeXml {
            get {
                return ResourceManager.GetString("ApplicationVndAmundsenMazeXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.anser-web-certificate-issue-initiation.
        /// </summary>
        public static string ApplicationVndAnserWebCertificateIssueInitiation {
            get {
                return ResourceManager.GetString("ApplicationVndAnserWebCertificateIssueInitiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.antix.game-component.
        /// </summary>
        public static string ApplicationVndAntixGameComponent {
            get {
                return ResourceManager.GetString("ApplicationVndAntixGameComponent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.api+json.
        /// </summary>
        public static string ApplicationVndApiJson {
            get {
                return ResourceManager.GetString("ApplicationVndApiJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.apple.installer+xml.
        /// </summary>
        public static string ApplicationVndAppleInstallerXml {
            get {
                return ResourceManager.GetString("ApplicationVndAppleInstallerXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.apple.mpegurl.
        /// </summary>
        public static string ApplicationVndAppleMpegurl {
            get {
                return ResourceManager.GetString("ApplicationVndAppleMpegurl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.arastra.swi.
        /// </summary>
        public static string ApplicationVndArastraSwi {
            get {
                return ResourceManager.GetString("ApplicationVndArastraSwi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.aristanetworks.swi.
        /// </summary>
        public static string ApplicationVndAristanetworksSwi {
            get {
                return ResourceManager.GetString("ApplicationVndAristanetworksSwi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.artsquare.
        /// </summary>
        public static string ApplicationVndArtsquare {
            get {
                return ResourceManager.GetString("ApplicationVndArtsquare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.astraea-software.iota.
        /// </summary>
        public static string ApplicationVndAstraeaSoftwareIota {
            get {
                return ResourceManager.GetString("ApplicationVndAstraeaSoftwareIota", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.audiograph.
        /// </summary>
        public static string ApplicationVndAudiograph {
            get {
                return ResourceManager.GetString("ApplicationVndAudiograph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.autopackage.
        /// </summary>
        public static string ApplicationVndAutopackage {
            get {
                return ResourceManager.GetString("ApplicationVndAutopackage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.avistar+xml.
        /// </summary>
        public static string ApplicationVndAvistarXml {
            get {
                return ResourceManager.GetString("ApplicationVndAvistarXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.balsamiq.bmml+xml.
        /// </summary>
        public static string ApplicationVndBalsamiqBmmlXml {
            get {
                return ResourceManager.GetString("ApplicationVndBalsamiqBmmlXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.bekitzur-stech+json.
        /// </summary>
        public static string ApplicationVndBekitzurStechJson {
            get {
                return ResourceManager.GetString("ApplicationVndBekitzurStechJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.blueice.multipass.
        /// </summary>
        public static string ApplicationVndBlueiceMultipass {
            get {
                return ResourceManager.GetString("ApplicationVndBlueiceMultipass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.bluetooth.ep.oob.
        /// </summary>
        public static string ApplicationVndBluetoothEpOob {
            get {
                return ResourceManager.GetString("ApplicationVndBluetoothEpOob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.bluetooth.le.oob.
        /// </summary>
        public static string ApplicationVndBluetoothLeOob {
            get {
                return ResourceManager.GetString("ApplicationVndBluetoothLeOob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.bmi.
        /// </summary>
        public static string ApplicationVndBmi {
            get {
                return ResourceManager.GetString("ApplicationVndBmi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.businessobjects.
        /// </summary>
        public static string ApplicationVndBusinessobjects {
            get {
                return ResourceManager.GetString("ApplicationVndBusinessobjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cab-jscript.
        /// </summary>
        public static string ApplicationVndCabJscript {
            get {
                return ResourceManager.GetString("ApplicationVndCabJscript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.canon-cpdl.
        /// </summary>
        public static string ApplicationVndCanonCpdl {
            get {
                return ResourceManager.GetString("ApplicationVndCanonCpdl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.canon-lips.
        /// </summary>
        public static string ApplicationVndCanonLips {
            get {
                return ResourceManager.GetString("ApplicationVndCanonLips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cendio.thinlinc.clientconf.
        /// </summary>
        public static string ApplicationVndCendioThinlincClientconf {
            get {
                return ResourceManager.GetString("ApplicationVndCendioThinlincClientconf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.century-systems.tcp_stream.
        /// </summary>
        public static string ApplicationVndCenturySystemsTcpStream {
            get {
                return ResourceManager.GetString("ApplicationVndCenturySystemsTcpStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.chemdraw+xml.
        /// </summary>
        public static string ApplicationVndChemdrawXml {
            get {
                return ResourceManager.GetString("ApplicationVndChemdrawXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.chipnuts.karaoke-mmd.
        /// </summary>
        public static string ApplicationVndChipnutsKaraokeMmd {
            get {
                return ResourceManager.GetString("ApplicationVndChipnutsKaraokeMmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cinderella.
        /// </summary>
        public static string ApplicationVndCinderella {
            get {
                return ResourceManager.GetString("ApplicationVndCinderella", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cirpack.isdn-ext.
        /// </summary>
        public static string ApplicationVndCirpackIsdnExt {
            get {
                return ResourceManager.GetString("ApplicationVndCirpackIsdnExt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.claymore.
        /// </summary>
        public static string ApplicationVndClaymore {
            get {
                return ResourceManager.GetString("ApplicationVndClaymore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cloanto.rp9.
        /// </summary>
        public static string ApplicationVndCloantoRp9 {
            get {
                return ResourceManager.GetString("ApplicationVndCloantoRp9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.clonk.c4group.
        /// </summary>
        public static string ApplicationVndClonkC4group {
            get {
                return ResourceManager.GetString("ApplicationVndClonkC4group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cluetrust.cartomobile-config.
        /// </summary>
        public static string ApplicationVndCluetrustCartomobileConfig {
            get {
                return ResourceManager.GetString("ApplicationVndCluetrustCartomobileConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cluetrust.cartomobile-config-pkg.
        /// </summary>
        public static string ApplicationVndCluetrustCartomobileConfigPkg {
            get {
                return ResourceManager.GetString("ApplicationVndCluetrustCartomobileConfigPkg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.collection-doc+json.
        /// </summary>
        public static string ApplicationVndCollectionDocJson {
            get {
                return ResourceManager.GetString("ApplicationVndCollectionDocJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.collection+json.
        /// </summary>
        public static string ApplicationVndCollectionJson {
            get {
                return ResourceManager.GetString("ApplicationVndCollectionJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.collection.next+json.
        /// </summary>
        public static string ApplicationVndCollectionNextJson {
            get {
                return ResourceManager.GetString("ApplicationVndCollectionNextJson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.commerce-battelle.
        /// </summary>
        public static string ApplicationVndCommerceBattelle {
            get {
                return ResourceManager.GetString("ApplicationVndCommerceBattelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.commonspace.
        /// </summary>
        public static string ApplicationVndCommonspace {
            get {
                return ResourceManager.GetString("ApplicationVndCommonspace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.contact.cmsg.
        /// </summary>
        public static string ApplicationVndContactCmsg {
            get {
                return ResourceManager.GetString("ApplicationVndContactCmsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cosmocaller.
        /// </summary>
        public static string ApplicationVndCosmocaller {
            get {
                return ResourceManager.GetString("ApplicationVndCosmocaller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.crick.clicker.
        /// </summary>
        public static string ApplicationVndCrickClicker {
            get {
                return ResourceManager.GetString("ApplicationVndCrickClicker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.crick.clicker.keyboard.
        /// </summary>
        public static string ApplicationVndCrickClickerKeyboard {
            get {
                return ResourceManager.GetString("ApplicationVndCrickClickerKeyboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.crick.clicker.palette.
        /// </summary>
        public static string ApplicationVndCrickClickerPalette {
            get {
                return ResourceManager.GetString("ApplicationVndCrickClickerPalette", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.crick.clicker.template.
        /// </summary>
        public static string ApplicationVndCrickClickerTemplate {
            get {
                return ResourceManager.GetString("ApplicationVndCrickClickerTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.crick.clicker.wordbank.
        /// </summary>
        public static string ApplicationVndCrickClickerWordbank {
            get {
                return ResourceManager.GetString("ApplicationVndCrickClickerWordbank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.criticaltools.wbs+xml.
        /// </summary>
        public static string ApplicationVndCriticaltoolsWbsXml {
            get {
                return ResourceManager.GetString("ApplicationVndCriticaltoolsWbsXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ctc-posml.
        /// </summary>
        public static string ApplicationVndCtcPosml {
            get {
                return ResourceManager.GetString("ApplicationVndCtcPosml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.ctct.ws+xml.
        /// </summary>
        public static string ApplicationVndCtctWsXml {
            get {
                return ResourceManager.GetString("ApplicationVndCtctWsXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cups-pdf.
        /// </summary>
        public static string ApplicationVndCupsPdf {
            get {
                return ResourceManager.GetString("ApplicationVndCupsPdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cups-postscript.
        /// </summary>
        public static string ApplicationVndCupsPostscript {
            get {
                return ResourceManager.GetString("ApplicationVndCupsPostscript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cups-ppd.
        /// </summary>
        public static string ApplicationVndCupsPpd {
            get {
                return ResourceManager.GetString("ApplicationVndCupsPpd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cups-raster.
        /// </summary>
        public static string ApplicationVndCupsRaster {
            get {
                return ResourceManager.GetString("ApplicationVndCupsRaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cups-raw.
        /// </summary>
        public static string ApplicationVndCupsRaw {
            get {
                return ResourceManager.GetString("ApplicationVndCupsRaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.curl.
        /// </summary>
        public static string ApplicationVndCurl {
            get {
                return ResourceManager.GetString("ApplicationVndCurl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cyan.dean.root+xml.
        /// </summary>
        public static string ApplicationVndCyanDeanRootXml {
            get {
                return ResourceManager.GetString("ApplicationVndCyanDeanRootXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.cybank.
        /// </summary>
        public static string ApplicationVndCybank {
            get {
                return ResourceManager.GetString("ApplicationVndCybank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dart.
        /// </summary>
        public static string ApplicationVndDart {
            get {
                return ResourceManager.GetString("ApplicationVndDart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.data-vision.rdz.
        /// </summary>
        public static string ApplicationVndDataVisionRdz {
            get {
                return ResourceManager.GetString("ApplicationVndDataVisionRdz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.debian.binary-package.
        /// </summary>
        public static string ApplicationVndDebianBinaryPackage {
            get {
                return ResourceManager.GetString("ApplicationVndDebianBinaryPackage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dece.data.
        /// </summary>
        public static string ApplicationVndDeceData {
            get {
                return ResourceManager.GetString("ApplicationVndDeceData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dece.ttml+xml.
        /// </summary>
        public static string ApplicationVndDeceTtmlXml {
            get {
                return ResourceManager.GetString("ApplicationVndDeceTtmlXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dece.unspecified.
        /// </summary>
        public static string ApplicationVndDeceUnspecified {
            get {
                return ResourceManager.GetString("ApplicationVndDeceUnspecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application/vnd.dece.zip.
        /// </summary>
        public static string ApplicationVndDeceZip {
            get {
                return ResourceManager.GetString("ApplicationVndDeceZip", resourceCulture);
            }
        }
    }
}
