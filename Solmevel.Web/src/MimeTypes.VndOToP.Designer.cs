namespace Solmevel.Web {
    using System.Resources;

    public partial class MimeTypes {

        /// <summary>
        ///   Looks up application/vnd.oipf.spdlist+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOipfSpdlistXml {
            get {
                return ResourceManager.GetString("ApplicationVndOipfSpdlistXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oipf.ueprofile+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOipfUeprofileXml {
            get {
                return ResourceManager.GetString("ApplicationVndOipfUeprofileXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oipf.userprofile+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOipfUserprofileXml {
            get {
                return ResourceManager.GetString("ApplicationVndOipfUserprofileXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.olpc-sugar.
        /// </summary>
        public static string ApplicationVndOlpcSugar {
            get {
                return ResourceManager.GetString("ApplicationVndOlpcSugar", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.associated-procedure-parameter+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaBcastAssociatedProcedureParameterXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastAssociatedProcedureParameterXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.drm-trigger+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaBcastDrmTriggerXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastDrmTriggerXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.imd+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaBcastImdXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastImdXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.ltkm.
        /// </summary>
        public static string ApplicationVndOmaBcastLtkm {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastLtkm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.notification+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaBcastNotificationXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastNotificationXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.provisioningtrigger.
        /// </summary>
        public static string ApplicationVndOmaBcastProvisioningtrigger {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastProvisioningtrigger", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.sgboot.
        /// </summary>
        public static string ApplicationVndOmaBcastSgboot {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastSgboot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.sgdd+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaBcastSgddXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastSgddXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.sgdu.
        /// </summary>
        public static string ApplicationVndOmaBcastSgdu {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastSgdu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.simple-symbol-container.
        /// </summary>
        public static string ApplicationVndOmaBcastSimpleSymbolContainer {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastSimpleSymbolContainer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.smartcard-trigger+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaBcastSmartcardTriggerXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastSmartcardTriggerXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.sprov+xml.
        /// </summary>
        public static string ApplicationVndOmaBcastSprovXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastSprovXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.bcast.stkm.
        /// </summary>
        public static string ApplicationVndOmaBcastStkm {
            get {
                return ResourceManager.GetString("ApplicationVndOmaBcastStkm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.cab-address-book+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaCabAddressBookXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaCabAddressBookXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.cab-feature-handler+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaCabFeatureHandlerXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaCabFeatureHandlerXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.cab-pcc+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaCabPccXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaCabPccXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.cab-subs-invite+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaCabSubsInviteXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaCabSubsInviteXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.cab-user-prefs+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaCabUserPrefsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaCabUserPrefsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.dcd.
        /// </summary>
        public static string ApplicationVndOmaDcd {
            get {
                return ResourceManager.GetString("ApplicationVndOmaDcd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.dcdc.
        /// </summary>
        public static string ApplicationVndOmaDcdc {
            get {
                return ResourceManager.GetString("ApplicationVndOmaDcdc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.dd2+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaDd2Xml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaDd2Xml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.drm.risd+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaDrmRisdXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaDrmRisdXml", resourceCulture);
            }
        }

        public static string ApplicationVndOmadsEmailXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmadsEmailXml", resourceCulture);
            }
        }

        public static string ApplicationVndOmadsFileXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmadsFileXml", resourceCulture);
            }
        }

        public static string ApplicationVndOmadsFolderXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmadsFolderXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.group-usage-list+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaGroupUsageListXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaGroupUsageListXml", resourceCulture);
            }
        }

        public static string ApplicationVndOmalocSuplInit {
            get {
                return ResourceManager.GetString("ApplicationVndOmalocSuplInit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.pal+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaPalXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaPalXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.poc.detailed-progress-report+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaPocDetailedProgressReportXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaPocDetailedProgressReportXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.poc.final-report+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaPocFinalReportXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaPocFinalReportXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.poc.groups+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaPocGroupsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaPocGroupsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.poc.invocation-descriptor+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaPocInvocationDescriptorXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaPocInvocationDescriptorXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.poc.optimized-progress-report+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaPocOptimizedProgressReportXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaPocOptimizedProgressReportXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.push.
        /// </summary>
        public static string ApplicationVndOmaPush {
            get {
                return ResourceManager.GetString("ApplicationVndOmaPush", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.scidm.messages+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaScidmMessagesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaScidmMessagesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.scws-config.
        /// </summary>
        public static string ApplicationVndOmaScwsConfig {
            get {
                return ResourceManager.GetString("ApplicationVndOmaScwsConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.scws-http-request.
        /// </summary>
        public static string ApplicationVndOmaScwsHttpRequest {
            get {
                return ResourceManager.GetString("ApplicationVndOmaScwsHttpRequest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.scws-http-response.
        /// </summary>
        public static string ApplicationVndOmaScwsHttpResponse {
            get {
                return ResourceManager.GetString("ApplicationVndOmaScwsHttpResponse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.oma.xcap-directory+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOmaXcapDirectoryXml {
            get {
                return ResourceManager.GetString("ApplicationVndOmaXcapDirectoryXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openeye.oeb.
        /// </summary>
        public static string ApplicationVndOpeneyeOeb {
            get {
                return ResourceManager.GetString("ApplicationVndOpeneyeOeb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.custom-properties+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentCustomPropertiesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentCustomPropertiesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.customxmlproperties+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentCustomxmlpropertiesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentCustomxmlpropertiesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentDrawingmlChartshapesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentDrawingmlChartshapesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.drawingml.chart+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentDrawingmlChartXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentDrawingmlChartXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.drawingml.diagramcolors+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentDrawingmlDiagramcolorsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentDrawingmlDiagramcolorsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.drawingml.diagramdata+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentDrawingmlDiagramdataXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentDrawingmlDiagramdataXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.drawingml.diagramlayout+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentDrawingmlDiagramlayoutXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentDrawingmlDiagramlayoutXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.drawingml.diagramstyle+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentDrawingmlDiagramstyleXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentDrawingmlDiagramstyleXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.drawing+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentDrawingXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentDrawingXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.extended-properties+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentExtendedPropertiesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentExtendedPropertiesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.commentauthors+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlCommentauthorsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlCommentauthorsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.comments+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlCommentsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlCommentsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.handoutmaster+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlHandoutmasterXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlHandoutmasterXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.notesmaster+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlNotesmasterXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlNotesmasterXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.notesslide+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlNotesslideXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlNotesslideXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.presentation.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlPresentation {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlPresentation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlPresentationMainXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlPresentationMainXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.presProps+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlPrespropsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlPrespropsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.slide.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlide {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlide", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.slideLayout+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlidelayoutXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlidelayoutXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.slideMaster+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlidemasterXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlidemasterXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.slideshow.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlideshow {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlideshow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.slideshow.main+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlideshowMainXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlideshowMainXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.slideUpdateInfo+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlideupdateinfoXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlideupdateinfoXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.slide+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlideXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlSlideXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.tableStyles+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlTablestylesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlTablestylesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.tags+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlTagsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlTagsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.template.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlTemplate {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.template.main+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlTemplateMainXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlTemplateMainXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.presentationml.viewProps+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentPresentationmlViewpropsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentPresentationmlViewpropsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.calcChain+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlCalcchainXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlCalcchainXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.chartsheet+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlChartsheetXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlChartsheetXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlCommentsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlCommentsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlConnectionsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlConnectionsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.dialogsheet+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlDialogsheetXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlDialogsheetXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.externalLink+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlExternallinkXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlExternallinkXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheDefinition+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlPivotcachedefinitionXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlPivotcachedefinitionXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheRecords+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlPivotcacherecordsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlPivotcacherecordsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.pivotTable+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlPivottableXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlPivottableXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.queryTable+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlQuerytableXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlQuerytableXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.revisionHeaders+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlRevisionheadersXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlRevisionheadersXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.revisionLog+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlRevisionlogXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlRevisionlogXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlSharedstringsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlSharedstringsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlSheet {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlSheet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlSheetMainXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlSheetMainXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.sheetMetadata+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlSheetmetadataXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlSheetmetadataXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlStylesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlStylesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.tableSingleCells+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlTablesinglecellsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlTablesinglecellsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.table+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlTableXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlTableXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.template.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlTemplate {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlTemplateMainXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlTemplateMainXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.userNames+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlUsernamesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlUsernamesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.volatileDependencies+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlVolatiledependenciesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlVolatiledependenciesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlWorksheetXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlWorksheetXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.themeOverride+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentThemeoverrideXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentThemeoverrideXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.theme+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentThemeXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentThemeXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.vmlDrawing.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentVmldrawing {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentVmldrawing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.comments+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlCommentsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlCommentsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.document.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlDocument {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.document.glossary+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlDocumentGlossaryXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlDocumentGlossaryXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlDocumentMainXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlDocumentMainXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.endnotes+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlEndnotesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlEndnotesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlFonttableXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlFonttableXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlFooterXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlFooterXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.footnotes+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlFootnotesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlFootnotesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlNumberingXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlNumberingXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlSettingsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlSettingsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlStylesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlStylesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.template.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlTemplate {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.template.main+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlTemplateMainXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlTemplateMainXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-officedocument.wordprocessingml.webSettings+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlWebsettingsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsOfficedocumentWordprocessingmlWebsettingsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-package.core-properties+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsPackageCorePropertiesXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsPackageCorePropertiesXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-package.digital-signature-xmlsignature+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsPackageDigitalSignatureXmlsignatureXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsPackageDigitalSignatureXmlsignatureXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.openxmlformats-package.relationships+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndOpenxmlformatsPackageRelationshipsXml {
            get {
                return ResourceManager.GetString("ApplicationVndOpenxmlformatsPackageRelationshipsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.orange.indata.
        /// </summary>
        public static string ApplicationVndOrangeIndata {
            get {
                return ResourceManager.GetString("ApplicationVndOrangeIndata", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.osa.netdeploy.
        /// </summary>
        public static string ApplicationVndOsaNetdeploy {
            get {
                return ResourceManager.GetString("ApplicationVndOsaNetdeploy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.osgeo.mapguide.package.
        /// </summary>
        public static string ApplicationVndOsgeoMapguidePackage {
            get {
                return ResourceManager.GetString("ApplicationVndOsgeoMapguidePackage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.osgi.bundle.
        /// </summary>
        public static string ApplicationVndOsgiBundle {
            get {
                return ResourceManager.GetString("ApplicationVndOsgiBundle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.osgi.dp.
        /// </summary>
        public static string ApplicationVndOsgiDp {
            get {
                return ResourceManager.GetString("ApplicationVndOsgiDp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.osgi.subsystem.
        /// </summary>
        public static string ApplicationVndOsgiSubsystem {
            get {
                return ResourceManager.GetString("ApplicationVndOsgiSubsystem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.otps.ct-kip+xml.
        /// </summary>
        public static string ApplicationVndOtpsCtKipXml {
            get {
                return ResourceManager.GetString("ApplicationVndOtpsCtKipXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.palm.
        /// </summary>
        public static string ApplicationVndPalm {
            get {
                return ResourceManager.GetString("ApplicationVndPalm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.panoply.
        /// </summary>
        public static string ApplicationVndPanoply {
            get {
                return ResourceManager.GetString("ApplicationVndPanoply", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.paos+xml.
        /// </summary>
        public static string ApplicationVndPaosXml {
            get {
                return ResourceManager.GetString("ApplicationVndPaosXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.pawaafile.
        /// </summary>
        public static string ApplicationVndPawaafile {
            get {
                return ResourceManager.GetString("ApplicationVndPawaafile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.pcos.
        /// </summary>
        public static string ApplicationVndPcos {
            get {
                return ResourceManager.GetString("ApplicationVndPcos", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.pg.format.
        /// </summary>
        public static string ApplicationVndPgFormat {
            get {
                return ResourceManager.GetString("ApplicationVndPgFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.pg.osasli.
        /// </summary>
        public static string ApplicationVndPgOsasli {
            get {
                return ResourceManager.GetString("ApplicationVndPgOsasli", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.piaccess.application-licence.
        /// </summary>
        public static string ApplicationVndPiaccessApplicationLicence {
            get {
                return ResourceManager.GetString("ApplicationVndPiaccessApplicationLicence", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.picsel.
        /// </summary>
        public static string ApplicationVndPicsel {
            get {
                return ResourceManager.GetString("ApplicationVndPicsel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.pmi.widget.
        /// </summary>
        public static string ApplicationVndPmiWidget {
            get {
                return ResourceManager.GetString("ApplicationVndPmiWidget", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.poc.group-advertisement+xml;charset=utf-8.
        /// </summary>
        public static string ApplicationVndPocGroupAdvertisementXml {
            get {
                return ResourceManager.GetString("ApplicationVndPocGroupAdvertisementXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.pocketlearn.
        /// </summary>
        public static string ApplicationVndPocketlearn {
            get {
                return ResourceManager.GetString("ApplicationVndPocketlearn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.powerbuilder6.
        /// </summary>
        public static string ApplicationVndPowerbuilder6 {
            get {
                return ResourceManager.GetString("ApplicationVndPowerbuilder6", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.powerbuilder6-s.
        /// </summary>
        public static string ApplicationVndPowerbuilder6S {
            get {
                return ResourceManager.GetString("ApplicationVndPowerbuilder6S", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.powerbuilder7.
        /// </summary>
        public static string ApplicationVndPowerbuilder7 {
            get {
                return ResourceManager.GetString("ApplicationVndPowerbuilder7", resourceCulture);
            }
        }

        public static string ApplicationVndPowerbuilder75 {
            get {
                return ResourceManager.GetString("ApplicationVndPowerbuilder75", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up application/vnd.powerbuilder75-s.
        /// </summary>
        public static string ApplicationVndPowerbuilder75S {
            get {
                return ResourceManager.GetString("ApplicationVndPowerbuilder75S", resourceCulture);
            }
        }
    }
}
