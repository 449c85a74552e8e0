namespace CalsaRia.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalsaRia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ActsEdit_Picker_Choise_BR {
            get {
                return ResourceManager.GetString("ActsEdit_Picker_Choise_BR", resourceCulture);
            }
        }

        public static string ActsEdit_Picker_Choise_EU {
            get {
                return ResourceManager.GetString("ActsEdit_Picker_Choise_EU", resourceCulture);
            }
        }

        public static string ActsEdit_Picker_Choise_FTP {
            get {
                return ResourceManager.GetString("ActsEdit_Picker_Choise_FTP", resourceCulture);
            }
        }

        public static string ActsEdit_Picker_Choise_SP {
            get {
                return ResourceManager.GetString("ActsEdit_Picker_Choise_SP", resourceCulture);
            }
        }

        public static string App_Msg_ExitApp {
            get {
                return ResourceManager.GetString("App_Msg_ExitApp", resourceCulture);
            }
        }

        public static string App_Msg_NewFormatDataFound {
            get {
                return ResourceManager.GetString("App_Msg_NewFormatDataFound", resourceCulture);
            }
        }

        public static string Application_Name {
            get {
                return ResourceManager.GetString("Application_Name", resourceCulture);
            }
        }

        public static string Box_Label_6dss {
            get {
                return ResourceManager.GetString("Box_Label_6dss", resourceCulture);
            }
        }

        public static string Box_Label_Acnm {
            get {
                return ResourceManager.GetString("Box_Label_Acnm", resourceCulture);
            }
        }

        public static string Box_Label_Anme {
            get {
                return ResourceManager.GetString("Box_Label_Anme", resourceCulture);
            }
        }

        public static string Box_Label_Crtp {
            get {
                return ResourceManager.GetString("Box_Label_Crtp", resourceCulture);
            }
        }

        public static string Box_Label_Ctyp {
            get {
                return ResourceManager.GetString("Box_Label_Ctyp", resourceCulture);
            }
        }

        public static string Box_Label_Dmad {
            get {
                return ResourceManager.GetString("Box_Label_Dmad", resourceCulture);
            }
        }

        public static string Box_Label_Dnss {
            get {
                return ResourceManager.GetString("Box_Label_Dnss", resourceCulture);
            }
        }

        public static string Box_Label_Ekct {
            get {
                return ResourceManager.GetString("Box_Label_Ekct", resourceCulture);
            }
        }

        public static string Box_Label_Ekey {
            get {
                return ResourceManager.GetString("Box_Label_Ekey", resourceCulture);
            }
        }

        public static string Box_Label_Ewki {
            get {
                return ResourceManager.GetString("Box_Label_Ewki", resourceCulture);
            }
        }

        public static string Box_Label_Fdnm {
            get {
                return ResourceManager.GetString("Box_Label_Fdnm", resourceCulture);
            }
        }

        public static string Box_Label_Fpop {
            get {
                return ResourceManager.GetString("Box_Label_Fpop", resourceCulture);
            }
        }

        public static string Box_Label_Fpsn {
            get {
                return ResourceManager.GetString("Box_Label_Fpsn", resourceCulture);
            }
        }

        public static string Box_Label_Fpsp {
            get {
                return ResourceManager.GetString("Box_Label_Fpsp", resourceCulture);
            }
        }

        public static string Box_Label_Fpss {
            get {
                return ResourceManager.GetString("Box_Label_Fpss", resourceCulture);
            }
        }

        public static string Box_Label_Fsdc {
            get {
                return ResourceManager.GetString("Box_Label_Fsdc", resourceCulture);
            }
        }

        public static string Box_Label_Fsts {
            get {
                return ResourceManager.GetString("Box_Label_Fsts", resourceCulture);
            }
        }

        public static string Box_Label_Ftfp {
            get {
                return ResourceManager.GetString("Box_Label_Ftfp", resourceCulture);
            }
        }

        public static string Box_Label_Ftop {
            get {
                return ResourceManager.GetString("Box_Label_Ftop", resourceCulture);
            }
        }

        public static string Box_Label_Ftpm {
            get {
                return ResourceManager.GetString("Box_Label_Ftpm", resourceCulture);
            }
        }

        public static string Box_Label_Ftsn {
            get {
                return ResourceManager.GetString("Box_Label_Ftsn", resourceCulture);
            }
        }

        public static string Box_Label_Ftsp {
            get {
                return ResourceManager.GetString("Box_Label_Ftsp", resourceCulture);
            }
        }

        public static string Box_Label_Fttm {
            get {
                return ResourceManager.GetString("Box_Label_Fttm", resourceCulture);
            }
        }

        public static string Box_Label_Ftun {
            get {
                return ResourceManager.GetString("Box_Label_Ftun", resourceCulture);
            }
        }

        public static string Box_Label_Ftup {
            get {
                return ResourceManager.GetString("Box_Label_Ftup", resourceCulture);
            }
        }

        public static string Box_Label_Gwad {
            get {
                return ResourceManager.GetString("Box_Label_Gwad", resourceCulture);
            }
        }

        public static string Box_Label_Ipad {
            get {
                return ResourceManager.GetString("Box_Label_Ipad", resourceCulture);
            }
        }

        public static string Box_Label_Ipat {
            get {
                return ResourceManager.GetString("Box_Label_Ipat", resourceCulture);
            }
        }

        public static string Box_Label_Ivms {
            get {
                return ResourceManager.GetString("Box_Label_Ivms", resourceCulture);
            }
        }

        public static string Box_Label_Mode {
            get {
                return ResourceManager.GetString("Box_Label_Mode", resourceCulture);
            }
        }

        public static string Box_Label_Nmme {
            get {
                return ResourceManager.GetString("Box_Label_Nmme", resourceCulture);
            }
        }

        public static string Box_Label_Nmtd {
            get {
                return ResourceManager.GetString("Box_Label_Nmtd", resourceCulture);
            }
        }

        public static string Box_Label_Nwch {
            get {
                return ResourceManager.GetString("Box_Label_Nwch", resourceCulture);
            }
        }

        public static string Box_Label_Nwnm {
            get {
                return ResourceManager.GetString("Box_Label_Nwnm", resourceCulture);
            }
        }

        public static string Box_Label_Sbnm {
            get {
                return ResourceManager.GetString("Box_Label_Sbnm", resourceCulture);
            }
        }

        public static string Box_Label_Sdma {
            get {
                return ResourceManager.GetString("Box_Label_Sdma", resourceCulture);
            }
        }

        public static string Box_Label_Sfnm {
            get {
                return ResourceManager.GetString("Box_Label_Sfnm", resourceCulture);
            }
        }

        public static string Box_Label_Sfpw {
            get {
                return ResourceManager.GetString("Box_Label_Sfpw", resourceCulture);
            }
        }

        public static string Box_Label_Sfun {
            get {
                return ResourceManager.GetString("Box_Label_Sfun", resourceCulture);
            }
        }

        public static string Box_Label_Sfvr {
            get {
                return ResourceManager.GetString("Box_Label_Sfvr", resourceCulture);
            }
        }

        public static string Box_Label_Smtd {
            get {
                return ResourceManager.GetString("Box_Label_Smtd", resourceCulture);
            }
        }

        public static string Box_Label_Snme {
            get {
                return ResourceManager.GetString("Box_Label_Snme", resourceCulture);
            }
        }

        public static string Box_Label_SSID {
            get {
                return ResourceManager.GetString("Box_Label_SSID", resourceCulture);
            }
        }

        public static string Box_Label_Suid {
            get {
                return ResourceManager.GetString("Box_Label_Suid", resourceCulture);
            }
        }

        public static string Box_Label_Uuid {
            get {
                return ResourceManager.GetString("Box_Label_Uuid", resourceCulture);
            }
        }

        public static string Box_Label_V6ad {
            get {
                return ResourceManager.GetString("Box_Label_V6ad", resourceCulture);
            }
        }

        public static string Box_Label_V6gw {
            get {
                return ResourceManager.GetString("Box_Label_V6gw", resourceCulture);
            }
        }

        public static string Box_Label_V6pf {
            get {
                return ResourceManager.GetString("Box_Label_V6pf", resourceCulture);
            }
        }

        public static string Box_Label_V6us {
            get {
                return ResourceManager.GetString("Box_Label_V6us", resourceCulture);
            }
        }

        public static string Box_Label_Wnau {
            get {
                return ResourceManager.GetString("Box_Label_Wnau", resourceCulture);
            }
        }

        public static string Box_Section_ACTS {
            get {
                return ResourceManager.GetString("Box_Section_ACTS", resourceCulture);
            }
        }

        public static string Box_Section_IPV4 {
            get {
                return ResourceManager.GetString("Box_Section_IPV4", resourceCulture);
            }
        }

        public static string Box_Section_IPV6 {
            get {
                return ResourceManager.GetString("Box_Section_IPV6", resourceCulture);
            }
        }

        public static string Box_Section_NWST {
            get {
                return ResourceManager.GetString("Box_Section_NWST", resourceCulture);
            }
        }

        public static string Box_Section_WSET {
            get {
                return ResourceManager.GetString("Box_Section_WSET", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Label_HasSecondary {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Label_HasSecondary", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Label_SettingNone {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Label_SettingNone", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Msg_CamNotConnect {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Msg_CamNotConnect", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Msg_CommandFail {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Msg_CommandFail", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Msg_Index {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Msg_Index", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Msg_NotSelect {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Msg_NotSelect", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Msg_OverWriteWarning {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Msg_OverWriteWarning", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Msg_Read {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Msg_Read", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Msg_Success {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Msg_Success", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Msg_Unknown {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Msg_Unknown", resourceCulture);
            }
        }

        public static string CameraBelrenoDatas_Msg_Write {
            get {
                return ResourceManager.GetString("CameraBelrenoDatas_Msg_Write", resourceCulture);
            }
        }

        public static string COMMON_Btn_ReEdit {
            get {
                return ResourceManager.GetString("COMMON_Btn_ReEdit", resourceCulture);
            }
        }

        public static string COMMON_Btn_SaveAndExit {
            get {
                return ResourceManager.GetString("COMMON_Btn_SaveAndExit", resourceCulture);
            }
        }

        public static string COMMON_Button_Cancel {
            get {
                return ResourceManager.GetString("COMMON_Button_Cancel", resourceCulture);
            }
        }

        public static string COMMON_Button_ChangeSetting {
            get {
                return ResourceManager.GetString("COMMON_Button_ChangeSetting", resourceCulture);
            }
        }

        public static string COMMON_Button_Close {
            get {
                return ResourceManager.GetString("COMMON_Button_Close", resourceCulture);
            }
        }

        public static string COMMON_Button_Copy {
            get {
                return ResourceManager.GetString("COMMON_Button_Copy", resourceCulture);
            }
        }

        public static string COMMON_Button_Create_New {
            get {
                return ResourceManager.GetString("COMMON_Button_Create_New", resourceCulture);
            }
        }

        public static string COMMON_Button_Decide {
            get {
                return ResourceManager.GetString("COMMON_Button_Decide", resourceCulture);
            }
        }

        public static string COMMON_Button_Delete {
            get {
                return ResourceManager.GetString("COMMON_Button_Delete", resourceCulture);
            }
        }

        public static string COMMON_Button_DeleteSetting {
            get {
                return ResourceManager.GetString("COMMON_Button_DeleteSetting", resourceCulture);
            }
        }

        public static string COMMON_Button_Deselection {
            get {
                return ResourceManager.GetString("COMMON_Button_Deselection", resourceCulture);
            }
        }

        public static string COMMON_Button_Edit {
            get {
                return ResourceManager.GetString("COMMON_Button_Edit", resourceCulture);
            }
        }

        public static string COMMON_Button_OK {
            get {
                return ResourceManager.GetString("COMMON_Button_OK", resourceCulture);
            }
        }

        public static string COMMON_Button_Save {
            get {
                return ResourceManager.GetString("COMMON_Button_Save", resourceCulture);
            }
        }

        public static string COMMON_Button_SearchRetry {
            get {
                return ResourceManager.GetString("COMMON_Button_SearchRetry", resourceCulture);
            }
        }

        public static string COMMON_Button_SecondaryClose {
            get {
                return ResourceManager.GetString("COMMON_Button_SecondaryClose", resourceCulture);
            }
        }

        public static string COMMON_Button_SecondaryOpen {
            get {
                return ResourceManager.GetString("COMMON_Button_SecondaryOpen", resourceCulture);
            }
        }

        public static string COMMON_Button_Select {
            get {
                return ResourceManager.GetString("COMMON_Button_Select", resourceCulture);
            }
        }

        public static string COMMON_Button_UpFolder {
            get {
                return ResourceManager.GetString("COMMON_Button_UpFolder", resourceCulture);
            }
        }

        public static string COMMON_Label_MacAddress {
            get {
                return ResourceManager.GetString("COMMON_Label_MacAddress", resourceCulture);
            }
        }

        public static string COMMON_Label_NotSet {
            get {
                return ResourceManager.GetString("COMMON_Label_NotSet", resourceCulture);
            }
        }

        public static string COMMON_Msg_AppDescription {
            get {
                return ResourceManager.GetString("COMMON_Msg_AppDescription", resourceCulture);
            }
        }

        public static string COMMON_Msg_Bad_Combination {
            get {
                return ResourceManager.GetString("COMMON_Msg_Bad_Combination", resourceCulture);
            }
        }

        public static string COMMON_Msg_CameraConnection_Failed {
            get {
                return ResourceManager.GetString("COMMON_Msg_CameraConnection_Failed", resourceCulture);
            }
        }

        public static string COMMON_Msg_CannotSaveMsg {
            get {
                return ResourceManager.GetString("COMMON_Msg_CannotSaveMsg", resourceCulture);
            }
        }

        public static string COMMON_Msg_CannotSaveTitle {
            get {
                return ResourceManager.GetString("COMMON_Msg_CannotSaveTitle", resourceCulture);
            }
        }

        public static string COMMON_Msg_Data_Invalid {
            get {
                return ResourceManager.GetString("COMMON_Msg_Data_Invalid", resourceCulture);
            }
        }

        public static string COMMON_Msg_ENST_Already_Running {
            get {
                return ResourceManager.GetString("COMMON_Msg_ENST_Already_Running", resourceCulture);
            }
        }

        public static string COMMON_Msg_Error {
            get {
                return ResourceManager.GetString("COMMON_Msg_Error", resourceCulture);
            }
        }

        public static string COMMON_Msg_Error_Delete_UnderUsing {
            get {
                return ResourceManager.GetString("COMMON_Msg_Error_Delete_UnderUsing", resourceCulture);
            }
        }

        public static string COMMON_Msg_Error_InputPassword_2byte {
            get {
                return ResourceManager.GetString("COMMON_Msg_Error_InputPassword_2byte", resourceCulture);
            }
        }

        public static string COMMON_Msg_Error_InputPassword_2byte_short {
            get {
                return ResourceManager.GetString("COMMON_Msg_Error_InputPassword_2byte_short", resourceCulture);
            }
        }

        public static string COMMON_Msg_Invalid_Input {
            get {
                return ResourceManager.GetString("COMMON_Msg_Invalid_Input", resourceCulture);
            }
        }

        public static string COMMON_Msg_MayFailToConnectCam {
            get {
                return ResourceManager.GetString("COMMON_Msg_MayFailToConnectCam", resourceCulture);
            }
        }

        public static string COMMON_Msg_Overwrite {
            get {
                return ResourceManager.GetString("COMMON_Msg_Overwrite", resourceCulture);
            }
        }

        public static string COMMON_Msg_Placeholder {
            get {
                return ResourceManager.GetString("COMMON_Msg_Placeholder", resourceCulture);
            }
        }

        public static string COMMON_Msg_Setting_None {
            get {
                return ResourceManager.GetString("COMMON_Msg_Setting_None", resourceCulture);
            }
        }

        public static string COMMON_Msg_Success {
            get {
                return ResourceManager.GetString("COMMON_Msg_Success", resourceCulture);
            }
        }

        public static string COMMON_Other_SectionLine {
            get {
                return ResourceManager.GetString("COMMON_Other_SectionLine", resourceCulture);
            }
        }

        public static string COMMON_Picker_Choise_Auto {
            get {
                return ResourceManager.GetString("COMMON_Picker_Choise_Auto", resourceCulture);
            }
        }

        public static string COMMON_Picker_Choise_HEX {
            get {
                return ResourceManager.GetString("COMMON_Picker_Choise_HEX", resourceCulture);
            }
        }

        public static string COMMON_Picker_Choise_Invalid {
            get {
                return ResourceManager.GetString("COMMON_Picker_Choise_Invalid", resourceCulture);
            }
        }

        public static string COMMON_Picker_Choise_Manual {
            get {
                return ResourceManager.GetString("COMMON_Picker_Choise_Manual", resourceCulture);
            }
        }

        public static string COMMON_Picker_Choise_NoUse {
            get {
                return ResourceManager.GetString("COMMON_Picker_Choise_NoUse", resourceCulture);
            }
        }

        public static string COMMON_Picker_Choise_String {
            get {
                return ResourceManager.GetString("COMMON_Picker_Choise_String", resourceCulture);
            }
        }

        public static string COMMON_Picker_Choise_Use {
            get {
                return ResourceManager.GetString("COMMON_Picker_Choise_Use", resourceCulture);
            }
        }

        public static string COMMON_Picker_Cipher {
            get {
                return ResourceManager.GetString("COMMON_Picker_Cipher", resourceCulture);
            }
        }

        public static string COMMON_Picker_NotCipher {
            get {
                return ResourceManager.GetString("COMMON_Picker_NotCipher", resourceCulture);
            }
        }

        public static string COMMON_Picker_NotTrust {
            get {
                return ResourceManager.GetString("COMMON_Picker_NotTrust", resourceCulture);
            }
        }

        public static string COMMON_Picker_Setting_NoName {
            get {
                return ResourceManager.GetString("COMMON_Picker_Setting_NoName", resourceCulture);
            }
        }

        public static string COMMON_Picker_Trust {
            get {
                return ResourceManager.GetString("COMMON_Picker_Trust", resourceCulture);
            }
        }

        public static string FileManager_Label_CertDescription {
            get {
                return ResourceManager.GetString("FileManager_Label_CertDescription", resourceCulture);
            }
        }

        public static string FileManager_Label_NIFDescription {
            get {
                return ResourceManager.GetString("FileManager_Label_NIFDescription", resourceCulture);
            }
        }

        public static string FileManager_Msg_ReadFileErr {
            get {
                return ResourceManager.GetString("FileManager_Msg_ReadFileErr", resourceCulture);
            }
        }

        public static string FileManager_Msg_ReadFileErrTitle {
            get {
                return ResourceManager.GetString("FileManager_Msg_ReadFileErrTitle", resourceCulture);
            }
        }

        public static string FileManager_Seve_NameLength_Alert {
            get {
                return ResourceManager.GetString("FileManager_Seve_NameLength_Alert", resourceCulture);
            }
        }

        public static string FileManager_Seve_NameLength_Alert2 {
            get {
                return ResourceManager.GetString("FileManager_Seve_NameLength_Alert2", resourceCulture);
            }
        }

        public static string FileManager_Title_OpenFile {
            get {
                return ResourceManager.GetString("FileManager_Title_OpenFile", resourceCulture);
            }
        }

        public static string FileManager_Title_SavePath {
            get {
                return ResourceManager.GetString("FileManager_Title_SavePath", resourceCulture);
            }
        }

        public static string FTPSetting_Button_OpenCertFile {
            get {
                return ResourceManager.GetString("FTPSetting_Button_OpenCertFile", resourceCulture);
            }
        }

        public static string FTPSetting_Button_Server_Refer {
            get {
                return ResourceManager.GetString("FTPSetting_Button_Server_Refer", resourceCulture);
            }
        }

        public static string FTPSetting_Choice_Annonymous {
            get {
                return ResourceManager.GetString("FTPSetting_Choice_Annonymous", resourceCulture);
            }
        }

        public static string FTPSetting_Choice_LoginPassword {
            get {
                return ResourceManager.GetString("FTPSetting_Choice_LoginPassword", resourceCulture);
            }
        }

        public static string FTPSetting_Label_CertFileLocation {
            get {
                return ResourceManager.GetString("FTPSetting_Label_CertFileLocation", resourceCulture);
            }
        }

        public static string FTPSetting_Label_FTPDetail_No_Setting_Item {
            get {
                return ResourceManager.GetString("FTPSetting_Label_FTPDetail_No_Setting_Item", resourceCulture);
            }
        }

        public static string FTPSetting_Label_LoginMethod {
            get {
                return ResourceManager.GetString("FTPSetting_Label_LoginMethod", resourceCulture);
            }
        }

        public static string FTPSetting_Label_Proxy {
            get {
                return ResourceManager.GetString("FTPSetting_Label_Proxy", resourceCulture);
            }
        }

        public static string FTPSetting_Label_Server {
            get {
                return ResourceManager.GetString("FTPSetting_Label_Server", resourceCulture);
            }
        }

        public static string FTPSetting_Label_User {
            get {
                return ResourceManager.GetString("FTPSetting_Label_User", resourceCulture);
            }
        }

        public static string FTPSetting_Msg_CertFileNotSelected {
            get {
                return ResourceManager.GetString("FTPSetting_Msg_CertFileNotSelected", resourceCulture);
            }
        }

        public static string FTPSetting_Msg_InvalidFolderName {
            get {
                return ResourceManager.GetString("FTPSetting_Msg_InvalidFolderName", resourceCulture);
            }
        }

        public static string FTPSetting_Msg_InvalidFolderPath {
            get {
                return ResourceManager.GetString("FTPSetting_Msg_InvalidFolderPath", resourceCulture);
            }
        }

        public static string FTPSetting_Msg_InvalidPortNumber {
            get {
                return ResourceManager.GetString("FTPSetting_Msg_InvalidPortNumber", resourceCulture);
            }
        }

        public static string FTPSetting_Msg_NewFolderName {
            get {
                return ResourceManager.GetString("FTPSetting_Msg_NewFolderName", resourceCulture);
            }
        }

        public static string FTPSetting_Msg_NoGetFolderList {
            get {
                return ResourceManager.GetString("FTPSetting_Msg_NoGetFolderList", resourceCulture);
            }
        }

        public static string FTPSetting_Msg_NoUpperFolder {
            get {
                return ResourceManager.GetString("FTPSetting_Msg_NoUpperFolder", resourceCulture);
            }
        }

        public static string FTPSetting_Msg_PleaseInputNewFolderName {
            get {
                return ResourceManager.GetString("FTPSetting_Msg_PleaseInputNewFolderName", resourceCulture);
            }
        }

        public static string FTPSetting_Msg_SelectingFolder {
            get {
                return ResourceManager.GetString("FTPSetting_Msg_SelectingFolder", resourceCulture);
            }
        }

        public static string FTPSetting_Picker_Choise_FtpOption_NotPermitOverwrite {
            get {
                return ResourceManager.GetString("FTPSetting_Picker_Choise_FtpOption_NotPermitOverwrite", resourceCulture);
            }
        }

        public static string FTPSetting_Picker_Choise_FtpOption_PermitOverwrite {
            get {
                return ResourceManager.GetString("FTPSetting_Picker_Choise_FtpOption_PermitOverwrite", resourceCulture);
            }
        }

        public static string FTPSetting_Picker_Choise_FtpsMode_FTP {
            get {
                return ResourceManager.GetString("FTPSetting_Picker_Choise_FtpsMode_FTP", resourceCulture);
            }
        }

        public static string FTPSetting_Picker_Choise_FtpsMode_FTPS {
            get {
                return ResourceManager.GetString("FTPSetting_Picker_Choise_FtpsMode_FTPS", resourceCulture);
            }
        }

        public static string FTPSetting_Picker_Choise_FtpsMode_SFTP {
            get {
                return ResourceManager.GetString("FTPSetting_Picker_Choise_FtpsMode_SFTP", resourceCulture);
            }
        }

        public static string FTPSetting_Picker_Choise_PathOption_CameraSync {
            get {
                return ResourceManager.GetString("FTPSetting_Picker_Choise_PathOption_CameraSync", resourceCulture);
            }
        }

        public static string FTPSetting_Picker_Choise_PathOption_NotCameraSync {
            get {
                return ResourceManager.GetString("FTPSetting_Picker_Choise_PathOption_NotCameraSync", resourceCulture);
            }
        }

        public static string FTPSetting_Select_CreateNewFolder {
            get {
                return ResourceManager.GetString("FTPSetting_Select_CreateNewFolder", resourceCulture);
            }
        }

        public static string FTPSetting_Server_Access_Wait {
            get {
                return ResourceManager.GetString("FTPSetting_Server_Access_Wait", resourceCulture);
            }
        }

        public static string NetworkSetting_Label_NSET_name {
            get {
                return ResourceManager.GetString("NetworkSetting_Label_NSET_name", resourceCulture);
            }
        }

        public static string NetworkSetting_Msg_Error_SFTP_WIFI_Combination {
            get {
                return ResourceManager.GetString("NetworkSetting_Msg_Error_SFTP_WIFI_Combination", resourceCulture);
            }
        }

        public static string NetworkSettingActs_Label_Act1 {
            get {
                return ResourceManager.GetString("NetworkSettingActs_Label_Act1", resourceCulture);
            }
        }

        public static string NetworkSettingActs_Label_Act2 {
            get {
                return ResourceManager.GetString("NetworkSettingActs_Label_Act2", resourceCulture);
            }
        }

        public static string NetworkSettingActs_Label_ActsSetting {
            get {
                return ResourceManager.GetString("NetworkSettingActs_Label_ActsSetting", resourceCulture);
            }
        }

        public static string NetworkSettingActs_Msg_DeleteSettingCinfirm {
            get {
                return ResourceManager.GetString("NetworkSettingActs_Msg_DeleteSettingCinfirm", resourceCulture);
            }
        }

        public static string NetworkSettingNwst_Label_Nwst1 {
            get {
                return ResourceManager.GetString("NetworkSettingNwst_Label_Nwst1", resourceCulture);
            }
        }

        public static string NetworkSettingNwst_Label_Nwst2 {
            get {
                return ResourceManager.GetString("NetworkSettingNwst_Label_Nwst2", resourceCulture);
            }
        }

        public static string NetworkSettingNwst_Label_NwstSetting {
            get {
                return ResourceManager.GetString("NetworkSettingNwst_Label_NwstSetting", resourceCulture);
            }
        }

        public static string NetworkSettingNwst_Msg_DeleteSettingCinfirm {
            get {
                return ResourceManager.GetString("NetworkSettingNwst_Msg_DeleteSettingCinfirm", resourceCulture);
            }
        }

        public static string NwstSetting_Label_NwstSetting_Connection {
            get {
                return ResourceManager.GetString("NwstSetting_Label_NwstSetting_Connection", resourceCulture);
            }
        }

        public static string NwstSetting_Label_NwstSetting_TCPIP_Setting {
            get {
                return ResourceManager.GetString("NwstSetting_Label_NwstSetting_TCPIP_Setting", resourceCulture);
            }
        }

        public static string NwstSetting_Label_NwstSetting_WirelessLAN_Setting {
            get {
                return ResourceManager.GetString("NwstSetting_Label_NwstSetting_WirelessLAN_Setting", resourceCulture);
            }
        }

        public static string NwstSetting_Msg_NeedWirelessSetting {
            get {
                return ResourceManager.GetString("NwstSetting_Msg_NeedWirelessSetting", resourceCulture);
            }
        }

        public static string NwstSetting_Picker_Choise_NWInterface_Ether {
            get {
                return ResourceManager.GetString("NwstSetting_Picker_Choise_NWInterface_Ether", resourceCulture);
            }
        }

        public static string NwstSetting_Picker_Choise_NWInterface_InWireless {
            get {
                return ResourceManager.GetString("NwstSetting_Picker_Choise_NWInterface_InWireless", resourceCulture);
            }
        }

        public static string NwstSetting_Picker_Choise_NWInterface_BELRENOWireless {
            get {
                return ResourceManager.GetString("NwstSetting_Picker_Choise_NWInterface_BELRENOWireless", resourceCulture);
            }
        }

        public static string SettingData_Label_DataLocation {
            get {
                return ResourceManager.GetString("SettingData_Label_DataLocation", resourceCulture);
            }
        }

        public static string SettingData_Label_DataLocation_Camera {
            get {
                return ResourceManager.GetString("SettingData_Label_DataLocation_Camera", resourceCulture);
            }
        }

        public static string SettingData_Label_DataLocation_File {
            get {
                return ResourceManager.GetString("SettingData_Label_DataLocation_File", resourceCulture);
            }
        }

        public static string SettingData_Label_DataLocation_Memory {
            get {
                return ResourceManager.GetString("SettingData_Label_DataLocation_Memory", resourceCulture);
            }
        }

        public static string SettingData_Label_DataOrigin {
            get {
                return ResourceManager.GetString("SettingData_Label_DataOrigin", resourceCulture);
            }
        }

        public static string SettingData_Label_DataOrigin_Camera {
            get {
                return ResourceManager.GetString("SettingData_Label_DataOrigin_Camera", resourceCulture);
            }
        }

        public static string SettingData_Label_DataOrigin_ENST {
            get {
                return ResourceManager.GetString("SettingData_Label_DataOrigin_ENST", resourceCulture);
            }
        }

        public static string SettingData_Label_DataOrigin_File {
            get {
                return ResourceManager.GetString("SettingData_Label_DataOrigin_File", resourceCulture);
            }
        }

        public static string SettingDataSelect_Label_SelectableList {
            get {
                return ResourceManager.GetString("SettingDataSelect_Label_SelectableList", resourceCulture);
            }
        }

        public static string TCPIPSetting_Choise_Auto {
            get {
                return ResourceManager.GetString("TCPIPSetting_Choise_Auto", resourceCulture);
            }
        }

        public static string TCPIPSetting_Choise_Manual {
            get {
                return ResourceManager.GetString("TCPIPSetting_Choise_Manual", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv4_Addr_Example {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv4_Addr_Example", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv4_DNS_Addr {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv4_DNS_Addr", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv4_DNS_Addr_Example {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv4_DNS_Addr_Example", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv4_Gateway_Example {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv4_Gateway_Example", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv4_Subnetmask_Example {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv4_Subnetmask_Example", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv4Setting {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv4Setting", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv6_Addr_Example {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv6_Addr_Example", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv6_DNS_Addr {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv6_DNS_Addr", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv6_DNS_Addr_Example {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv6_DNS_Addr_Example", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv6_Gateway_Example {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv6_Gateway_Example", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv6_Prefix_Length_Range {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv6_Prefix_Length_Range", resourceCulture);
            }
        }

        public static string TCPIPSetting_Label_IPv6Setting {
            get {
                return ResourceManager.GetString("TCPIPSetting_Label_IPv6Setting", resourceCulture);
            }
        }

        public static string TOP_Button_NewCreate_Manual {
            get {
                return ResourceManager.GetString("TOP_Button_NewCreate_Manual", resourceCulture);
            }
        }

        public static string TOP_Button_NewCreate_Wizard {
            get {
                return ResourceManager.GetString("TOP_Button_NewCreate_Wizard", resourceCulture);
            }
        }

        public static string Top_Msg_ConfirmTCPIPSetting {
            get {
                return ResourceManager.GetString("Top_Msg_ConfirmTCPIPSetting", resourceCulture);
            }
        }

        public static string TopAppSetting_Button_Backup {
            get {
                return ResourceManager.GetString("TopAppSetting_Button_Backup", resourceCulture);
            }
        }

        public static string TopAppSetting_Button_DeleteSetting {
            get {
                return ResourceManager.GetString("TopAppSetting_Button_DeleteSetting", resourceCulture);
            }
        }

        public static string TopAppSetting_Button_EU {
            get {
                return ResourceManager.GetString("TopAppSetting_Button_EU", resourceCulture);
            }
        }

        public static string TopAppSetting_Button_Import {
            get {
                return ResourceManager.GetString("TopAppSetting_Button_Import", resourceCulture);
            }
        }

        public static string TopAppSetting_Label_AppSetting {
            get {
                return ResourceManager.GetString("TopAppSetting_Label_AppSetting", resourceCulture);
            }
        }

        public static string TopAppSetting_Msg_DeleteConfirm {
            get {
                return ResourceManager.GetString("TopAppSetting_Msg_DeleteConfirm", resourceCulture);
            }
        }

        public static string TopAppSetting_Msg_ReplaceConfirm {
            get {
                return ResourceManager.GetString("TopAppSetting_Msg_ReplaceConfirm", resourceCulture);
            }
        }

        public static string TopCamera_Button_Read_Data_From_Camera {
            get {
                return ResourceManager.GetString("TopCamera_Button_Read_Data_From_Camera", resourceCulture);
            }
        }

        public static string TopCamera_Button_Write_Data_To_Camera {
            get {
                return ResourceManager.GetString("TopCamera_Button_Write_Data_To_Camera", resourceCulture);
            }
        }

        public static string TopCamera_Label_CameraOperation {
            get {
                return ResourceManager.GetString("TopCamera_Label_CameraOperation", resourceCulture);
            }
        }

        public static string TopCamera_Label_Detected_Camera {
            get {
                return ResourceManager.GetString("TopCamera_Label_Detected_Camera", resourceCulture);
            }
        }

        public static string TopFile_Button_Open_NWST_File {
            get {
                return ResourceManager.GetString("TopFile_Button_Open_NWST_File", resourceCulture);
            }
        }

        public static string TopFile_Button_Save_NWST_File {
            get {
                return ResourceManager.GetString("TopFile_Button_Save_NWST_File", resourceCulture);
            }
        }

        public static string TopFile_Label_FileOperation {
            get {
                return ResourceManager.GetString("TopFile_Label_FileOperation", resourceCulture);
            }
        }

        public static string TopFile_Msg_AlreadyRegisterd {
            get {
                return ResourceManager.GetString("TopFile_Msg_AlreadyRegisterd", resourceCulture);
            }
        }

        public static string TopFile_Msg_DataWriteError {
            get {
                return ResourceManager.GetString("TopFile_Msg_DataWriteError", resourceCulture);
            }
        }

        public static string TopFile_Msg_FileReadSuccess {
            get {
                return ResourceManager.GetString("TopFile_Msg_FileReadSuccess", resourceCulture);
            }
        }

        public static string TopFile_Msg_FileWriteError {
            get {
                return ResourceManager.GetString("TopFile_Msg_FileWriteError", resourceCulture);
            }
        }

        public static string TopFile_Msg_FileWriteError_Permission {
            get {
                return ResourceManager.GetString("TopFile_Msg_FileWriteError_Permission", resourceCulture);
            }
        }

        public static string TopFile_Msg_FileWriteSuccess {
            get {
                return ResourceManager.GetString("TopFile_Msg_FileWriteSuccess", resourceCulture);
            }
        }

        public static string TopFile_Msg_ReadFileErr {
            get {
                return ResourceManager.GetString("TopFile_Msg_ReadFileErr", resourceCulture);
            }
        }

        public static string TopFile_Msg_ReadFileErrTitle {
            get {
                return ResourceManager.GetString("TopFile_Msg_ReadFileErrTitle", resourceCulture);
            }
        }

        public static string TopNetworkSetting_Button_EditNWST {
            get {
                return ResourceManager.GetString("TopNetworkSetting_Button_EditNWST", resourceCulture);
            }
        }

        public static string TopNetworkSetting_Button_NWSTSettingWizard {
            get {
                return ResourceManager.GetString("TopNetworkSetting_Button_NWSTSettingWizard", resourceCulture);
            }
        }

        public static string TopNetworkSetting_Label_NetworkSetting {
            get {
                return ResourceManager.GetString("TopNetworkSetting_Label_NetworkSetting", resourceCulture);
            }
        }

        public static string TopNetworkSetting_Msg_DeleteSettingConfirm {
            get {
                return ResourceManager.GetString("TopNetworkSetting_Msg_DeleteSettingConfirm", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Button_Search {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Button_Search", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_Connection_CameraAP_Auto {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_Connection_CameraAP_Auto", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_Connection_CameraAP_Manual {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_Connection_CameraAP_Manual", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_Connection_Infra {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_Connection_Infra", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_Encryption_AES {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_Encryption_AES", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_Encryption_None {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_Encryption_None", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_Encryption_TKIP {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_Encryption_TKIP", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_Encryption_TKIP_AES_MIXED {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_Encryption_TKIP_AES_MIXED", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_Encryption_WEP {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_Encryption_WEP", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_NWAuth_Open {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_NWAuth_Open", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_NWAuth_Shared {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_NWAuth_Shared", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_NWAuth_WPA2PSK {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_NWAuth_WPA2PSK", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_NWAuth_WPAWPA2EnterPz {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_NWAuth_WPAWPA2EnterPz", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Choise_NWAuth_WPAWPA2PSK {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Choise_NWAuth_WPAWPA2PSK", resourceCulture);
            }
        }

        public static string WirelessLANSetting_Msg_NearSSID {
            get {
                return ResourceManager.GetString("WirelessLANSetting_Msg_NearSSID", resourceCulture);
            }
        }

        public static string Wizard_Btn_BackToTop {
            get {
                return ResourceManager.GetString("Wizard_Btn_BackToTop", resourceCulture);
            }
        }

        public static string Wizard_Button_BackToPreStep {
            get {
                return ResourceManager.GetString("Wizard_Button_BackToPreStep", resourceCulture);
            }
        }

        public static string Wizard_Button_ExitNoSave {
            get {
                return ResourceManager.GetString("Wizard_Button_ExitNoSave", resourceCulture);
            }
        }

        public static string Wizard_Button_SelectFromList {
            get {
                return ResourceManager.GetString("Wizard_Button_SelectFromList", resourceCulture);
            }
        }

        public static string Wizard_Label_Complete {
            get {
                return ResourceManager.GetString("Wizard_Label_Complete", resourceCulture);
            }
        }

        public static string Wizard_Label_SettingFinish {
            get {
                return ResourceManager.GetString("Wizard_Label_SettingFinish", resourceCulture);
            }
        }

        public static string Wizard_Label_SettingUnderCreating {
            get {
                return ResourceManager.GetString("Wizard_Label_SettingUnderCreating", resourceCulture);
            }
        }

        public static string Wizard_Label_Step {
            get {
                return ResourceManager.GetString("Wizard_Label_Step", resourceCulture);
            }
        }

        public static string Wizard_Msg_Alert_BackToStep {
            get {
                return ResourceManager.GetString("Wizard_Msg_Alert_BackToStep", resourceCulture);
            }
        }

        public static string Wizard_Msg_Complete {
            get {
                return ResourceManager.GetString("Wizard_Msg_Complete", resourceCulture);
            }
        }
    }
}
