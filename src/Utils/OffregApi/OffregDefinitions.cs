/*
 * Declares Windows registry constants for key creation options, the disposition of an opened or
 * created key, key access rights, security-information flags and value types. The numeric values
 * follow the Win32 registry definitions.
 */
using System;

namespace SystemMigrator.Utils.OffregApi
{
    [Flags]
    public enum RegOption : uint
    {
        REG_OPTION_RESERVED = 0x00000000,
        /// <summary>
        /// Shares the value 0 with REG_OPTION_RESERVED, so the two cannot be told apart; a key is
        /// non-volatile simply when REG_OPTION_VOLATILE is not set.
        /// </summary>
        REG_OPTION_NON_VOLATILE = 0x00000000,
        REG_OPTION_VOLATILE = 0x00000001,
        REG_OPTION_CREATE_LINK = 0x00000002,
        REG_OPTION_BACKUP_RESTORE = 0x00000004,
        REG_OPTION_OPEN_LINK = 0x00000008,
    }

    public enum KeyDisposition : long
    {
        REG_CREATED_NEW_KEY = 1,
        REG_OPENED_EXISTING_KEY = 2
    }

    public enum KeySecurity
    {
        KEY_QUERY_VALUE = 0x0001,
        KEY_SET_VALUE = 0x0002,
        KEY_ENUMERATE_SUB_KEYS = 0x0008,
        KEY_NOTIFY = 0x0010,
        DELETE = 0x00010000,
        STANDARD_RIGHTS_READ = 0x00020000,
        /// <summary>
        /// Composite right: STANDARD_RIGHTS_READ 0x20000 plus KEY_QUERY_VALUE 0x1,
        /// KEY_ENUMERATE_SUB_KEYS 0x8 and KEY_NOTIFY 0x10 gives 0x20019; KEY_WRITE likewise is
        /// 0x20000 plus KEY_SET_VALUE 0x2 and KEY_CREATE_SUB_KEY 0x4.
        /// </summary>
        KEY_READ = 0x20019,
        KEY_WRITE = 0x20006,
        KEY_ALL_ACCESS = 0xF003F,
        MAXIMUM_ALLOWED = 0x02000000,
    }

    /// <summary>
    /// Backed by uint so that the high-bit flag 0x80000000 fits; members combine bitwise even
    /// though the enum carries no Flags attribute.
    /// </summary>
    public enum SECURITY_INFORMATION : uint
    {
        OWNER_SECURITY_INFORMATION = (0x00000001),
        GROUP_SECURITY_INFORMATION = (0x00000002),
        DACL_SECURITY_INFORMATION = (0x00000004),
        SACL_SECURITY_INFORMATION = (0x00000008),
        LABEL_SECURITY_INFORMATION = (0x00000010),
        PROTECTED_DACL_SECURITY_INFORMATION = (0x80000000),
        PROTECTED_SACL_SECURITY_INFORMATION = (0x40000000),
        UNPROTECTED_DACL_SECURITY_INFORMATION = (0x20000000),
        UNPROTECTED_SACL_SECURITY_INFORMATION = (0x10000000),
    }

    /// <summary>
    /// Registry value types, as stored with each value.
    /// </summary>
    public enum RegValueType : uint
    {
        REG_NONE = 0,
        REG_SZ = 1,
        REG_EXPAND_SZ = 2,
        REG_BINARY = 3,
        REG_DWORD = 4,
        REG_DWORD_BIG_ENDIAN = 5,
        REG_LINK = 6,
        REG_MULTI_SZ = 7,
        REG_RESOURCE_LIST = 8,
        REG_FULL_RESOURCE_DESCRIPTOR = 9,
        REG_RESOURCE_REQUIREMENTS_LIST = 10,
        REG_QWORD = 11,
    }
}
