using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.Import.Helper
{
    public static class AWPv3DllWrapper
    {
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileOpen(ushort which, char[] file_name);

        //LANDENEX_FILE_API UINT16 LANDENEXFileGetStudyCount(UINT16 which, UINT16 *curr_study,char *Filename);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetStudyCount(ushort which, ref ushort curr_study, char[] file_name);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetPatientName( UINT16 which, char *name, char *id);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetPatientName(ushort which, char[] name, char[] id);

        //LANDENEX_FILE_API UINT16 LANDENEXFileGetPatientDemographics(UINT16 which, char *addr, char *phone, char *race, char *gender, char *bday, char *height, char *weight);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetPatientDemographics(ushort which, char[] addr, char[] phone, char[] race,
            char[] gender, char[] bday, char[] height, char[] weight);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetPatientExtraInfo( UINT16 which, char *bed, char *insuranceId, char *assuranceId, char *physician);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetPatientExtraInfo(ushort which, char[] bed, char[] insuranceId,
            char[] assuranceId, char[] physician);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetThresholds(UINT16 which, UINT16 *awake_sys, UINT16 *awake_dia, UINT16 *asleep_sys, UINT16 *asleep_dia);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetThresholds(ushort which, ref ushort awake_sys, ref ushort awake_dia,
            ref ushort asleep_sys, ref ushort asleep_dia);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetThresholdsLow(UINT16 which, UINT16 *awake_sys_low, UINT16 *awake_dia_low, UINT16 *asleep_sys_low, UINT16 *asleep_dia_low);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetThresholdsLow(ushort which, ref ushort awake_sys_low, ref ushort awake_dia_low,
            ref ushort asleep_sys_low, ref ushort asleep_dia_low);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetStudyReason(UINT16 which, UINT16 study, UINT16 *ReasonIndex, char *Reason);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetStudyReason(ushort which, ushort study, ref ushort ReasonIndex, char[] Reason);

        //LANDENEX_FILE_API UINT16 LANDENEXFileGetMedications(UINT16 which, UINT16 study, char *medications);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetMedications(ushort which, ushort study, char[] medications);

        //LANDENEX_FILE_API UINT16 LANDENEXFileGetDrComments(UINT16 which, UINT16 study, char *comments);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetDrComments(ushort which, ushort study, char[] comments);
 
        //LANDENEX_FILE_API UINT16 LANDENEXFileGetClinicalInterp( UINT16 which, UINT16 study, char *interp);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetClinicalInterp(ushort which, ushort study, char[] interp);

 
        //LANDENEX_FILE_API UINT16 LANDENEXFileGetPrestudyReadings(UINT16 which, UINT16 study, UINT16 index, UINT16 *Systolic1, UINT16 *Diastolic1, UINT16 *Systolic2, UINT16 *Diastolic2, UINT16 *Year, UINT16 *Month, UINT16 *Day);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetPrestudyReadings(ushort which, ushort study, ushort index, ref ushort Systolic1,
            ref ushort Diastolic1, ref ushort Systolic2, ref ushort Diastolic2, ref ushort Year, ref ushort Month,
            ref ushort Day);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetPhysicianNames( UINT16 which, UINT16 study, char *refer, char *interp);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetPhysicianNames(ushort which, ushort study, char[] refer, char[] interp);

        //LANDENEX_FILE_API UINT16 LANDENEXFileGetStudyTimes( UINT16 which, UINT16 study, TStudyTimes *study_times);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetStudyTimes(ushort which, ushort study, ref TStudyTimes study_times);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetAMUType( UINT16 which, UINT16 study, UINT16 *amu_type);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetAMUType(ushort which, ushort study, ref ushort amu_type);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetFileO2Config( UINT16 which, UINT16 study, TFileO2Config *config);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetFileO2Config(ushort which, ushort study, ref TFileO2Config config);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetBPCount( UINT16 which, UINT16 study, UINT16 tagged, UINT16 awake, UINT16 asleep);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetBPCount(ushort which, ushort study, ushort tagged, ushort awake, ushort asleep);


        //LANDENEX_FILE_API UINT16 LANDENEXFileGetBP( UINT16 which, UINT16 study, UINT16 rec, TAccuWinProBPDataEx *bp, char *comments);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileGetBP(ushort which, ushort study, ushort rec, ref TAccuWinProBPDataEx bp,
            char[] comments);


        //LANDENEX_FILE_API UINT16 LANDENEXFileBPIsAwake( UINT16 which, UINT16 study, UINT16 rec, UINT16 *awake);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileBPIsAwake(ushort which, ushort study, ushort rec, ref ushort awake);


        //LANDENEX_FILE_API UINT16 LANDENEXFileBPIsStudySpooned( UINT16 which, UINT16 study, UINT16 *spooned_state);
        [DllImport("landenex_file_dll_proj.dll"
            , CharSet = CharSet.Unicode
            , CallingConvention = CallingConvention.StdCall)]
        public static extern ushort LANDENEXFileBPIsStudySpooned(ushort which, ushort study, ref ushort spooned_state);
    }
    


    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TAccuWinProBPDataEx
    {
        public byte Reason;

        public ushort Sys;
        public ushort Dia;
        public ushort Hrt;
        public ushort Mean;

        public byte Hour;
        public byte Minute;
        public byte Month;
        public byte Day;
        public byte Year;

        public byte TstLo;
        public byte TstHi;
        public byte QC;
        public byte Tag;
        public byte CS;    // checksum
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TOscar2Schedule
    {
        public byte bcd_hour;
        public byte bcd_min;
        public byte interval;
        public byte flags;
        public byte entry_ok;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TFileO2Config
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)] 
        public char[] patient_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public char[] patient_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public char[] sw_ver;
        public ushort study_start_hour;
        public ushort study_start_min;
        public ushort study_start_month;
        public ushort study_start_day;
        public ushort study_start_year;
        public byte sleep_start_hour;
        public byte sleep_start_min;
        public byte sleep_end_hour;
        public byte sleep_end_min;
        public short maxPressure; // can be -1
        public byte display_enabled;
        public byte start_key_enabled;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public TOscar2Schedule[] TOscar2ScheduleTable;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TStudyTimes
    {
        public ushort begin_month;
        public ushort begin_day;
        public ushort begin_year;
        public ushort begin_hour;
        public ushort begin_min;
        public ushort end_month;
        public ushort end_day;
        public ushort end_year;
        public ushort end_hour;
        public ushort end_min;
        public ushort dur_hour;
        public ushort dur_min;
    }
}
