namespace Solmevel.Web {
    public partial class MimeTypes {
        
        public static string AudioPrsSid {
            get {
                return ResourceManager.GetString("AudioPrsSid", resourceCulture);
            }
        }
        
        public static string AudioRaptorfec {
            get {
                return ResourceManager.GetString("AudioRaptorfec", resourceCulture);
            }
        }
        
        public static string AudioRed {
            get {
                return ResourceManager.GetString("AudioRed", resourceCulture);
            }
        }
        
        public static string AudioRtpEncAescm128 {
            get {
                return ResourceManager.GetString("AudioRtpEncAescm128", resourceCulture);
            }
        }
        
        public static string AudioRtploopback {
            get {
                return ResourceManager.GetString("AudioRtploopback", resourceCulture);
            }
        }
        
        public static string AudioRtpMidi {
            get {
                return ResourceManager.GetString("AudioRtpMidi", resourceCulture);
            }
        }
        
        public static string AudioRtx {
            get {
                return ResourceManager.GetString("AudioRtx", resourceCulture);
            }
        }
        
        public static string AudioS3m {
            get {
                return ResourceManager.GetString("AudioS3m", resourceCulture);
            }
        }
        
        public static string AudioSmv {
            get {
                return ResourceManager.GetString("AudioSmv", resourceCulture);
            }
        }
        
        public static string AudioSmv0 {
            get {
                return ResourceManager.GetString("AudioSmv0", resourceCulture);
            }
        }
        
        public static string AudioSmvQcp {
            get {
                return ResourceManager.GetString("AudioSmvQcp", resourceCulture);
            }
        }
        
        public static string AudioSpeex {
            get {
                return ResourceManager.GetString("AudioSpeex", resourceCulture);
            }
        }
        
        public static string AudioSpMidi {
            get {
                return ResourceManager.GetString("AudioSpMidi", resourceCulture);
            }
        }
        
        public static string AudioT140c {
            get {
                return ResourceManager.GetString("AudioT140c", resourceCulture);
            }
        }
        
        public static string AudioT38 {
            get {
                return ResourceManager.GetString("AudioT38", resourceCulture);
            }
        }
        
        public static string AudioTelephoneEvent {
            get {
                return ResourceManager.GetString("AudioTelephoneEvent", resourceCulture);
            }
        }
        
        public static string AudioTone {
            get {
                return ResourceManager.GetString("AudioTone", resourceCulture);
            }
        }
        
        public static string AudioTspAudio {
            get {
                return ResourceManager.GetString("AudioTspAudio", resourceCulture);
            }
        }
        
        public static string AudioTsplayer {
            get {
                return ResourceManager.GetString("AudioTsplayer", resourceCulture);
            }
        }
        
        public static string AudioUemclip {
            get {
                return ResourceManager.GetString("AudioUemclip", resourceCulture);
            }
        }
        
        public static string AudioUlpfec {
            get {
                return ResourceManager.GetString("AudioUlpfec", resourceCulture);
            }
        }
        
        public static string AudioVdvi {
            get {
                return ResourceManager.GetString("AudioVdvi", resourceCulture);
            }
        }
        
        public static string AudioVmrWb {
            get {
                return ResourceManager.GetString("AudioVmrWb", resourceCulture);
            }
        }
        
        public static string AudioVnd3gppIufp {
            get {
                return ResourceManager.GetString("AudioVnd3gppIufp", resourceCulture);
            }
        }
        
        public static string AudioVnd4sb {
            get {
                return ResourceManager.GetString("AudioVnd4sb", resourceCulture);
            }
        }
        
        public static string AudioVndAudiokoz {
            get {
                return ResourceManager.GetString("AudioVndAudiokoz", resourceCulture);
            }
        }
        
        public static string AudioVndCelp {
            get {
                return ResourceManager.GetString("AudioVndCelp", resourceCulture);
            }
        }
        
        public static string AudioVndCiscoNse {
            get {
                return ResourceManager.GetString("AudioVndCiscoNse", resourceCulture);
            }
        }
        
        public static string AudioVndCmlesRadioEvents {
            get {
                return ResourceManager.GetString("AudioVndCmlesRadioEvents", resourceCulture);
            }
        }
        
        public static string AudioVndCnsAnp1 {
            get {
                return ResourceManager.GetString("AudioVndCnsAnp1", resourceCulture);
            }
        }
        
        public static string AudioVndCnsInf1 {
            get {
                return ResourceManager.GetString("AudioVndCnsInf1", resourceCulture);
            }
        }
        
        public static string AudioVndDeceAudio {
            get {
                return ResourceManager.GetString("AudioVndDeceAudio", resourceCulture);
            }
        }
        
        public static string AudioVndDigitalWinds {
            get {
                return ResourceManager.GetString("AudioVndDigitalWinds", resourceCulture);
            }
        }
        
        public static string AudioVndDlnaAdts {
            get {
                return ResourceManager.GetString("AudioVndDlnaAdts", resourceCulture);
            }
        }
        
        public static string AudioVndDolbyHeaac1 {
            get {
                return ResourceManager.GetString("AudioVndDolbyHeaac1", resourceCulture);
            }
        }
        
        public static string AudioVndDolbyHeaac2 {
            get {
                return ResourceManager.GetString("AudioVndDolbyHeaac2", resourceCulture);
            }
        }
        
        public static string AudioVndDolbyMlp {
            get {
                return ResourceManager.GetString("AudioVndDolbyMlp", resourceCulture);
            }
        }
        
        public static string AudioVndDolbyMps {
            get {
                return ResourceManager.GetString("AudioVndDolbyMps", resourceCulture);
            }
        }
        
        public static string AudioVndDolbyPl2 {
            get {
                return ResourceManager.GetString("AudioVndDolbyPl2", resourceCulture);
            }
        }
        
        public static string AudioVndDolbyPl2x {
            get {
                return ResourceManager.GetString("AudioVndDolbyPl2x", resourceCulture);
            }
        }
        
        public static string AudioVndDolbyPl2z {
            get {
                return ResourceManager.GetString("AudioVndDolbyPl2z", resourceCulture);
            }
        }
        
        public static string AudioVndDolbyPulse1 {
            get {
                return ResourceManager.GetString("AudioVndDolbyPulse1", resourceCulture);
            }
        }
        
        public static string AudioVndDra {
            get {
                return ResourceManager.GetString("AudioVndDra", resourceCulture);
            }
        }
        
        public static string AudioVndDts {
            get {
                return ResourceManager.GetString("AudioVndDts", resourceCulture);
            }
        }
        
        public static string AudioVndDtsHd {
            get {
                return ResourceManager.GetString("AudioVndDtsHd", resourceCulture);
            }
        }
        
        public static string AudioVndDvbFile {
            get {
                return ResourceManager.GetString("AudioVndDvbFile", resourceCulture);
            }
        }
        
        public static string AudioVndEveradPlj {
            get {
                return ResourceManager.GetString("AudioVndEveradPlj", resourceCulture);
            }
        }
        
        public static string AudioVndHnsAudio {
            get {
                return ResourceManager.GetString("AudioVndHnsAudio", resourceCulture);
            }
        }
        
        public static string AudioVndLucentVoice {
            get {
                return ResourceManager.GetString("AudioVndLucentVoice", resourceCulture);
            }
        }
        
        public static string AudioVndMsPlayreadyMediaPya {
            get {
                return ResourceManager.GetString("AudioVndMsPlayreadyMediaPya", resourceCulture);
            }
        }
        
        public static string AudioVndNokiaMobileXmf {
            get {
                return ResourceManager.GetString("AudioVndNokiaMobileXmf", resourceCulture);
            }
        }
        
        public static string AudioVndNortelVbk {
            get {
                return ResourceManager.GetString("AudioVndNortelVbk", resourceCulture);
            }
        }
        
        public static string AudioVndNueraEcelp4800 {
            get {
                return ResourceManager.GetString("AudioVndNueraEcelp4800", resourceCulture);
            }
        }
        
        public static string AudioVndNueraEcelp7470 {
            get {
                return ResourceManager.GetString("AudioVndNueraEcelp7470", resourceCulture);
            }
        }
        
        public static string AudioVndNueraEcelp9600 {
            get {
                return ResourceManager.GetString("AudioVndNueraEcelp9600", resourceCulture);
            }
        }
        
        public static string AudioVndOctelSbc {
            get {
                return ResourceManager.GetString("AudioVndOctelSbc", resourceCulture);
            }
        }
        
        public static string AudioVndQcelp {
            get {
                return ResourceManager.GetString("AudioVndQcelp", resourceCulture);
            }
        }
        
        public static string AudioVndRhetorex32kadpcm {
            get {
                return ResourceManager.GetString("AudioVndRhetorex32kadpcm", resourceCulture);
            }
        }
        
        public static string AudioVndRip {
            get {
                return ResourceManager.GetString("AudioVndRip", resourceCulture);
            }
        }
        
        public static string AudioVndSealedmediaSoftsealMpeg {
            get {
                return ResourceManager.GetString("AudioVndSealedmediaSoftsealMpeg", resourceCulture);
            }
        }
        
        public static string AudioVndVmxCvsd {
            get {
                return ResourceManager.GetString("AudioVndVmxCvsd", resourceCulture);
            }
        }
        
        public static string AudioVoc {
            get {
                return ResourceManager.GetString("AudioVoc", resourceCulture);
            }
        }
        
        public static string AudioVorbis {
            get {
                return ResourceManager.GetString("AudioVorbis", resourceCulture);
            }
        }
        
        public static string AudioVorbisConfig {
            get {
                return ResourceManager.GetString("AudioVorbisConfig", resourceCulture);
            }
        }
        
        public static string AudioVoxware {
            get {
                return ResourceManager.GetString("AudioVoxware", resourceCulture);
            }
        }
        
        public static string AudioWav {
            get {
                return ResourceManager.GetString("AudioWav", resourceCulture);
            }
        }
        
        public static string AudioXAdpcm {
            get {
                return ResourceManager.GetString("AudioXAdpcm", resourceCulture);
            }
        }
        
        public static string AudioXAiff {
            get {
                return ResourceManager.GetString("AudioXAiff", resourceCulture);
            }
        }
        
        public static string AudioXAu {
            get {
                return ResourceManager.GetString("AudioXAu", resourceCulture);
            }
        }
        
        public static string AudioXGsm {
            get {
                return ResourceManager.GetString("AudioXGsm", resourceCulture);
            }
        }
        
        public static string AudioXJam {
            get {
                return ResourceManager.GetString("AudioXJam", resourceCulture);
            }
        }
        
        public static string AudioXLiveaudio {
            get {
                return ResourceManager.GetString("AudioXLiveaudio", resourceCulture);
            }
        }
        
        public static string AudioXm {
            get {
                return ResourceManager.GetString("AudioXm", resourceCulture);
            }
        }
        
        public static string AudioXMid {
            get {
                return ResourceManager.GetString("AudioXMid", resourceCulture);
            }
        }
        
        public static string AudioXMidi {
            get {
                return ResourceManager.GetString("AudioXMidi", resourceCulture);
            }
        }
        
        public static string AudioXMod {
            get {
                return ResourceManager.GetString("AudioXMod", resourceCulture);
            }
        }
        
        public static string AudioXMpeg {
            get {
                return ResourceManager.GetString("AudioXMpeg", resourceCulture);
            }
        }
        
        public static string AudioXMpeg3 {
            get {
                return ResourceManager.GetString("AudioXMpeg3", resourceCulture);
            }
        }
        
        public static string AudioXMpequrl {
            get {
                return ResourceManager.GetString("AudioXMpequrl", resourceCulture);
            }
        }
        
        public static string AudioXNspaudio {
            get {
                return ResourceManager.GetString("AudioXNspaudio", resourceCulture);
            }
        }
        
        public static string AudioXPnRealaudio {
            get {
                return ResourceManager.GetString("AudioXPnRealaudio", resourceCulture);
            }
        }
        
        public static string AudioXPnRealaudioPlugin {
            get {
                return ResourceManager.GetString("AudioXPnRealaudioPlugin", resourceCulture);
            }
        }
        
        public static string AudioXPsid {
            get {
                return ResourceManager.GetString("AudioXPsid", resourceCulture);
            }
        }
        
        public static string AudioXRealaudio {
            get {
                return ResourceManager.GetString("AudioXRealaudio", resourceCulture);
            }
        }
        
        public static string AudioXTwinvq {
            get {
                return ResourceManager.GetString("AudioXTwinvq", resourceCulture);
            }
        }
        
        public static string AudioXTwinvqPlugin {
            get {
                return ResourceManager.GetString("AudioXTwinvqPlugin", resourceCulture);
            }
        }
        
        public static string AudioXVndAudioexplosionMjuicemediafile {
            get {
                return ResourceManager.GetString("AudioXVndAudioexplosionMjuicemediafile", resourceCulture);
            }
        }
        
        public static string AudioXVoc {
            get {
                return ResourceManager.GetString("AudioXVoc", resourceCulture);
            }
        }
        
        public static string AudioXWav {
            get {
                return ResourceManager.GetString("AudioXWav", resourceCulture);
            }
        }
        
        public static string ChemicalXPdb {
            get {
                return ResourceManager.GetString("ChemicalXPdb", resourceCulture);
            }
        }
        
        public static string DrawingXDwf {
            get {
                return ResourceManager.GetString("DrawingXDwf", resourceCulture);
            }
        }
        
        public static string ImageBmp {
            get {
                return ResourceManager.GetString("ImageBmp", resourceCulture);
            }
        }
        
        public static string ImageCgm {
            get {
                return ResourceManager.GetString("ImageCgm", resourceCulture);
            }
        }
        
        public static string ImageCmuRaster {
            get {
                return ResourceManager.GetString("ImageCmuRaster", resourceCulture);
            }
        }
        
        public static string ImageExample {
            get {
                return ResourceManager.GetString("ImageExample", resourceCulture);
            }
        }
        
        public static string ImageFif {
            get {
                return ResourceManager.GetString("ImageFif", resourceCulture);
            }
        }
        
        public static string ImageFits {
            get {
                return ResourceManager.GetString("ImageFits", resourceCulture);
            }
        }
        
        public static string ImageFlorian {
            get {
                return ResourceManager.GetString("ImageFlorian", resourceCulture);
            }
        }
        
        public static string ImageG3fax {
            get {
                return ResourceManager.GetString("ImageG3fax", resourceCulture);
            }
        }
        
        public static string ImageGif {
            get {
                return ResourceManager.GetString("ImageGif", resourceCulture);
            }
        }
        
        public static string ImageIef {
            get {
                return ResourceManager.GetString("ImageIef", resourceCulture);
            }
        }
        
        public static string ImageJp2 {
            get {
                return ResourceManager.GetString("ImageJp2", resourceCulture);
            }
        }
        
        public static string ImageJpeg {
            get {
                return ResourceManager.GetString("ImageJpeg", resourceCulture);
            }
        }
        
        public static string ImageJpm {
            get {
                return ResourceManager.GetString("ImageJpm", resourceCulture);
            }
        }
        
        public static string ImageJpx {
            get {
                return ResourceManager.GetString("ImageJpx", resourceCulture);
            }
        }
        
        public static string ImageJutvision {
            get {
                return ResourceManager.GetString("ImageJutvision", resourceCulture);
            }
        }
        
        public static string ImageNaplps {
            get {
                return ResourceManager.GetString("ImageNaplps", resourceCulture);
            }
        }
        
        public static string ImagePict {
            get {
                return ResourceManager.GetString("ImagePict", resourceCulture);
            }
        }
        
        public static string ImagePjpeg {
            get {
                return ResourceManager.GetString("ImagePjpeg", resourceCulture);
            }
        }
        
        public static string ImagePng {
            get {
                return ResourceManager.GetString("ImagePng", resourceCulture);
            }
        }
        
        public static string ImagePrsBtif {
            get {
                return ResourceManager.GetString("ImagePrsBtif", resourceCulture);
            }
        }
        
        public static string ImagePrsPti {
            get {
                return ResourceManager.GetString("ImagePrsPti", resourceCulture);
            }
        }
        
        public static string ImagePwgRaster {
            get {
                return ResourceManager.GetString("ImagePwgRaster", resourceCulture);
            }
        }
        
        public static string ImageT38 {
            get {
                return ResourceManager.GetString("ImageT38", resourceCulture);
            }
        }
        
        public static string ImageTiff {
            get {
                return ResourceManager.GetString("ImageTiff", resourceCulture);
            }
        }
        
        public static string ImageTiffFx {
            get {
                return ResourceManager.GetString("ImageTiffFx", resourceCulture);
            }
        }
        
        public static string ImageVasa {
            get {
                return ResourceManager.GetString("ImageVasa", resourceCulture);
            }
        }
        
        public static string ImageVndAdobePhotoshop {
            get {
                return ResourceManager.GetString("ImageVndAdobePhotoshop", resourceCulture);
            }
        }
        
        public static string ImageVndAirzipAcceleratorAzv {
            get {
                return ResourceManager.GetString("ImageVndAirzipAcceleratorAzv", resourceCulture);
            }
        }
        
        public static string ImageVndCnsInf2 {
            get {
                return ResourceManager.GetString("ImageVndCnsInf2", resourceCulture);
            }
        }
        
        public static string ImageVndDeceGraphic {
            get {
                return ResourceManager.GetString("ImageVndDeceGraphic", resourceCulture);
            }
        }
        
        public static string ImageVndDjvu {
            get {
                return ResourceManager.GetString("ImageVndDjvu", resourceCulture);
            }
        }
        
        public static string ImageVndDvbSubtitle {
            get {
                return ResourceManager.GetString("ImageVndDvbSubtitle", resourceCulture);
            }
        }
        
        public static string ImageVndDwg {
            get {
                return ResourceManager.GetString("ImageVndDwg", resourceCulture);
            }
        }
        
        public static string ImageVndDxf {
            get {
                return ResourceManager.GetString("ImageVndDxf", resourceCulture);
            }
        }
        
        public static string ImageVndFastbidsheet {
            get {
                return ResourceManager.GetString("ImageVndFastbidsheet", resourceCulture);
            }
        }
        
        public static string ImageVndFpx {
            get {
                return ResourceManager.GetString("ImageVndFpx", resourceCulture);
            }
        }
        
        public static string ImageVndFst {
            get {
                return ResourceManager.GetString("ImageVndFst", resourceCulture);
            }
        }
        
        public static string ImageVndFujixeroxEdmicsMmr {
            get {
                return ResourceManager.GetString("ImageVndFujixeroxEdmicsMmr", resourceCulture);
            }
        }
        
        public static string ImageVndFujixeroxEdmicsRlc {
            get {
                return ResourceManager.GetString("ImageVndFujixeroxEdmicsRlc", resourceCulture);
            }
        }
        
        public static string ImageVndGlobalgraphicsPgb {
            get {
                return ResourceManager.GetString("ImageVndGlobalgraphicsPgb", resourceCulture);
            }
        }
        
        public static string ImageVndMicrosoftIcon {
            get {
                return ResourceManager.GetString("ImageVndMicrosoftIcon", resourceCulture);
            }
        }
        
        public static string ImageVndMix {
            get {
                return ResourceManager.GetString("ImageVndMix", resourceCulture);
            }
        }
        
        public static string ImageVndMsModi {
            get {
                return ResourceManager.GetString("ImageVndMsModi", resourceCulture);
            }
        }
        
        public static string ImageVndNetFpx {
            get {
                return ResourceManager.GetString("ImageVndNetFpx", resourceCulture);
            }
        }
        
        public static string ImageVndRadiance {
            get {
                return ResourceManager.GetString("ImageVndRadiance", resourceCulture);
            }
        }
        
        public static string ImageVndRnRealflash {
            get {
                return ResourceManager.GetString("ImageVndRnRealflash", resourceCulture);
            }
        }
        
        public static string ImageVndRnRealpix {
            get {
                return ResourceManager.GetString("ImageVndRnRealpix", resourceCulture);
            }
        }
        
        public static string ImageVndSealedmediaSoftsealGif {
            get {
                return ResourceManager.GetString("ImageVndSealedmediaSoftsealGif", resourceCulture);
            }
        }
        
        public static string ImageVndSealedmediaSoftsealJpg {
            get {
                return ResourceManager.GetString("ImageVndSealedmediaSoftsealJpg", resourceCulture);
            }
        }
        
        public static string ImageVndSealedPng {
            get {
                return ResourceManager.GetString("ImageVndSealedPng", resourceCulture);
            }
        }
        
        public static string ImageVndSvf {
            get {
                return ResourceManager.GetString("ImageVndSvf", resourceCulture);
            }
        }
        
        public static string ImageVndValveSourceTexture {
            get {
                return ResourceManager.GetString("ImageVndValveSourceTexture", resourceCulture);
            }
        }
        
        public static string ImageVndWapWbmp {
            get {
                return ResourceManager.GetString("ImageVndWapWbmp", resourceCulture);
            }
        }
        
        public static string ImageVndWapWbmp1 {
            get {
                return ResourceManager.GetString("ImageVndWapWbmp1", resourceCulture);
            }
        }
        
        public static string ImageVndXiff {
            get {
                return ResourceManager.GetString("ImageVndXiff", resourceCulture);
            }
        }
        
        public static string ImageXbm {
            get {
                return ResourceManager.GetString("ImageXbm", resourceCulture);
            }
        }
        
        public static string ImageXCmuRaster {
            get {
                return ResourceManager.GetString("ImageXCmuRaster", resourceCulture);
            }
        }
        
        public static string ImageXDwg {
            get {
                return ResourceManager.GetString("ImageXDwg", resourceCulture);
            }
        }
        
        public static string ImageXIcon {
            get {
                return ResourceManager.GetString("ImageXIcon", resourceCulture);
            }
        }
        
        public static string ImageXJg {
            get {
                return ResourceManager.GetString("ImageXJg", resourceCulture);
            }
        }
        
        public static string ImageXJps {
            get {
                return ResourceManager.GetString("ImageXJps", resourceCulture);
            }
        }
        
        public static string ImageXNiff {
            get {
                return ResourceManager.GetString("ImageXNiff", resourceCulture);
            }
        }
        
        public static string ImageXPcx {
            get {
                return ResourceManager.GetString("ImageXPcx", resourceCulture);
            }
        }
        
        public static string ImageXPict {
            get {
                return ResourceManager.GetString("ImageXPict", resourceCulture);
            }
        }
        
        public static string ImageXpm {
            get {
                return ResourceManager.GetString("ImageXpm", resourceCulture);
            }
        }
        
        public static string ImageXPortableAnymap {
            get {
                return ResourceManager.GetString("ImageXPortableAnymap", resourceCulture);
            }
        }
        
        public static string ImageXPortableBitmap {
            get {
                return ResourceManager.GetString("ImageXPortableBitmap", resourceCulture);
            }
        }
        
        public static string ImageXPortableGraymap {
            get {
                return ResourceManager.GetString("ImageXPortableGraymap", resourceCulture);
            }
        }
        
        public static string ImageXPortableGreymap {
            get {
                return ResourceManager.GetString("ImageXPortableGreymap", resourceCulture);
            }
        }
        
        public static string ImageXPortablePixmap {
            get {
                return ResourceManager.GetString("ImageXPortablePixmap", resourceCulture);
            }
        }
        
        public static string ImageXQuicktime {
            get {
                return ResourceManager.GetString("ImageXQuicktime", resourceCulture);
            }
        }
        
        public static string ImageXRgb {
            get {
                return ResourceManager.GetString("ImageXRgb", resourceCulture);
            }
        }
        
        public static string ImageXTiff {
            get {
                return ResourceManager.GetString("ImageXTiff", resourceCulture);
            }
        }
        
        public static string ImageXWindowsBmp {
            get {
                return ResourceManager.GetString("ImageXWindowsBmp", resourceCulture);
            }
        }
        
        public static string ImageXXbitmap {
            get {
                return ResourceManager.GetString("ImageXXbitmap", resourceCulture);
            }
        }
        
        public static string ImageXXbm {
            get {
                return ResourceManager.GetString("ImageXXbm", resourceCulture);
            }
        }
        
        public static string ImageXXpixmap {
            get {
                return ResourceManager.GetString("ImageXXpixmap", resourceCulture);
            }
        }
        
        public static string ImageXXwd {
            get {
                return ResourceManager.GetString("ImageXXwd", resourceCulture);
            }
        }
        
        public static string ImageXXwindowdump {
            get {
                return ResourceManager.GetString("ImageXXwindowdump", resourceCulture);
            }
        }
        
        public static string IWorldIVrml {
            get {
                return ResourceManager.GetString("IWorldIVrml", resourceCulture);
            }
        }
        
        public static string MessageCpim {
            get {
                return ResourceManager.GetString("MessageCpim", resourceCulture);
            }
        }
        
        public static string MessageDeliveryStatus {
            get {
                return ResourceManager.GetString("MessageDeliveryStatus", resourceCulture);
            }
        }
        
        public static string MessageDispositionNotification {
            get {
                return ResourceManager.GetString("MessageDispositionNotification", resourceCulture);
            }
        }
        
        public static string MessageExample {
            get {
                return ResourceManager.GetString("MessageExample", resourceCulture);
            }
        }
        
        public static string MessageFeedbackReport {
            get {
                return ResourceManager.GetString("MessageFeedbackReport", resourceCulture);
            }
        }
        
        public static string MessageGlobal {
            get {
                return ResourceManager.GetString("MessageGlobal", resourceCulture);
            }
        }
        
        public static string MessageGlobalDeliveryStatus {
            get {
                return ResourceManager.GetString("MessageGlobalDeliveryStatus", resourceCulture);
            }
        }
        
        public static string MessageGlobalDispositionNotification {
            get {
                return ResourceManager.GetString("MessageGlobalDispositionNotification", resourceCulture);
            }
        }
        
        public static string MessageGlobalHeaders {
            get {
                return ResourceManager.GetString("MessageGlobalHeaders", resourceCulture);
            }
        }
        
        public static string MessageHttp {
            get {
                return ResourceManager.GetString("MessageHttp", resourceCulture);
            }
        }
        
        public static string MessageImdnXml {
            get {
                return ResourceManager.GetString("MessageImdnXml", resourceCulture);
            }
        }
        
        public static string MessageNews {
            get {
                return ResourceManager.GetString("MessageNews", resourceCulture);
            }
        }
        
        public static string MessageRfc822 {
            get {
                return ResourceManager.GetString("MessageRfc822", resourceCulture);
            }
        }
        
        public static string MessageSHttp {
            get {
                return ResourceManager.GetString("MessageSHttp", resourceCulture);
            }
        }
        
        public static string MessageSip {
            get {
                return ResourceManager.GetString("MessageSip", resourceCulture);
            }
        }
        
        public static string MessageSipfrag {
            get {
                return ResourceManager.GetString("MessageSipfrag", resourceCulture);
            }
        }
        
        public static string MessageTrackingStatus {
            get {
                return ResourceManager.GetString("MessageTrackingStatus", resourceCulture);
            }
        }
        
        public static string MessageVndSiSimp {
            get {
                return ResourceManager.GetString("MessageVndSiSimp", resourceCulture);
            }
        }
        
        public static string MessageVndWfaWsc {
            get {
                return ResourceManager.GetString("MessageVndWfaWsc", resourceCulture);
            }
        }
        
        public static string ModelExample {
            get {
                return ResourceManager.GetString("ModelExample", resourceCulture);
            }
        }
        
        public static string ModelIges {
            get {
                return ResourceManager.GetString("ModelIges", resourceCulture);
            }
        }
        
        public static string ModelVndColladaXml {
            get {
                return ResourceManager.GetString("ModelVndColladaXml", resourceCulture);
            }
        }
        
        public static string ModelVndDwf {
            get {
                return ResourceManager.GetString("ModelVndDwf", resourceCulture);
            }
        }
        
        public static string ModelVndDwf1 {
            get {
                return ResourceManager.GetString("ModelVndDwf1", resourceCulture);
            }
        }
        
        public static string ModelVndFlatland3dml {
            get {
                return ResourceManager.GetString("ModelVndFlatland3dml", resourceCulture);
            }
        }
        
        public static string ModelVndGdl {
            get {
                return ResourceManager.GetString("ModelVndGdl", resourceCulture);
            }
        }
        
        public static string ModelVndGsGdl {
            get {
                return ResourceManager.GetString("ModelVndGsGdl", resourceCulture);
            }
        }
        
        public static string ModelVndGtw {
            get {
                return ResourceManager.GetString("ModelVndGtw", resourceCulture);
            }
        }
        
        public static string ModelVndMomlXml {
            get {
                return ResourceManager.GetString("ModelVndMomlXml", resourceCulture);
            }
        }
        
        public static string ModelVndMts {
            get {
                return ResourceManager.GetString("ModelVndMts", resourceCulture);
            }
        }
        
        public static string ModelVndOpengex {
            get {
                return ResourceManager.GetString("ModelVndOpengex", resourceCulture);
            }
        }
        
        public static string ModelVndParasolidTransmitBinary {
            get {
                return ResourceManager.GetString("ModelVndParasolidTransmitBinary", resourceCulture);
            }
        }
        
        public static string ModelVndParasolidTransmitText {
            get {
                return ResourceManager.GetString("ModelVndParasolidTransmitText", resourceCulture);
            }
        }
        
        public static string ModelVndValveSourceCompiledMap {
            get {
                return ResourceManager.GetString("ModelVndValveSourceCompiledMap", resourceCulture);
            }
        }
        
        public static string ModelVndVtu {
            get {
                return ResourceManager.GetString("ModelVndVtu", resourceCulture);
            }
        }
        
        public static string ModelVrml {
            get {
                return ResourceManager.GetString("ModelVrml", resourceCulture);
            }
        }
        
        public static string ModelX3dFastinfoset {
            get {
                return ResourceManager.GetString("ModelX3dFastinfoset", resourceCulture);
            }
        }
        
        public static string ModelX3dVrml {
            get {
                return ResourceManager.GetString("ModelX3dVrml", resourceCulture);
            }
        }
        
        public static string ModelX3dXml {
            get {
                return ResourceManager.GetString("ModelX3dXml", resourceCulture);
            }
        }
        
        public static string ModelXPov {
            get {
                return ResourceManager.GetString("ModelXPov", resourceCulture);
            }
        }
        
        public static string MultipartAppledouble {
            get {
                return ResourceManager.GetString("MultipartAppledouble", resourceCulture);
            }
        }
        
        public static string MultipartByteranges {
            get {
                return ResourceManager.GetString("MultipartByteranges", resourceCulture);
            }
        }
        
        public static string MultipartEncrypted {
            get {
                return ResourceManager.GetString("MultipartEncrypted", resourceCulture);
            }
        }
        
        public static string MultipartExample {
            get {
                return ResourceManager.GetString("MultipartExample", resourceCulture);
            }
        }
        
        public static string MultipartFormData {
            get {
                return ResourceManager.GetString("MultipartFormData", resourceCulture);
            }
        }
        
        public static string MultipartHeaderSet {
            get {
                return ResourceManager.GetString("MultipartHeaderSet", resourceCulture);
            }
        }
        
        public static string MultipartRelated {
            get {
                return ResourceManager.GetString("MultipartRelated", resourceCulture);
            }
        }
        
        public static string MultipartReport {
            get {
                return ResourceManager.GetString("MultipartReport", resourceCulture);
            }
        }
        
        public static string MultipartSigned {
            get {
                return ResourceManager.GetString("MultipartSigned", resourceCulture);
            }
        }
        
        public static string MultipartVoiceMessage {
            get {
                return ResourceManager.GetString("MultipartVoiceMessage", resourceCulture);
            }
        }
        
        public static string MultipartXGzip {
            get {
                return ResourceManager.GetString("MultipartXGzip", resourceCulture);
            }
        }
        
        public static string MultipartXUstar {
            get {
                return ResourceManager.GetString("MultipartXUstar", resourceCulture);
            }
        }
        
        public static string MultipartXZip {
            get {
                return ResourceManager.GetString("MultipartXZip", resourceCulture);
            }
        }
        
        public static string MusicCrescendo {
            get {
                return ResourceManager.GetString("MusicCrescendo", resourceCulture);
            }
        }
        
        public static string MusicXKaraoke {
            get {
                return ResourceManager.GetString("MusicXKaraoke", resourceCulture);
            }
        }
        
        public static string PaleovuXPv {
            get {
                return ResourceManager.GetString("PaleovuXPv", resourceCulture);
            }
        }
        
        public static string Text1dInterleavedParityfec {
            get {
                return ResourceManager.GetString("Text1dInterleavedParityfec", resourceCulture);
            }
        }
        
        public static string TextAsp {
            get {
                return ResourceManager.GetString("TextAsp", resourceCulture);
            }
        }
        
        public static string TextCacheManifest {
            get {
                return ResourceManager.GetString("TextCacheManifest", resourceCulture);
            }
        }
        
        public static string TextCalendar {
            get {
                return ResourceManager.GetString("TextCalendar", resourceCulture);
            }
        }
        
        public static string TextCss {
            get {
                return ResourceManager.GetString("TextCss", resourceCulture);
            }
        }
        
        public static string TextCsv {
            get {
                return ResourceManager.GetString("TextCsv", resourceCulture);
            }
        }
    }
}
