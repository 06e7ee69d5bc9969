/// <summary>
/// Named integer constants for domain standard indexes. Japan_Generic is decimal 12 while Japan_LBT
/// is hex 0x12, which is 18, so two similar-looking values are different indexes.
/// </summary>
internal class DomainIndexes
{
    public const int DOMAIN_ETSI_302_208_STD_INDEX_NEWETSI_GENERIC = 2;
    public const int DOMAIN_FCC_Part_15_STD_INDEX_KOREA_FHSS = 4;
    public const int DOMAIN_ETSI_302_208_STD_INDEX_HONG_KONG_1 = 6;
    public const int DOMAIN_STD_INDEX_Japan_Generic = 12;
    public const int DOMAIN_STD_INDEX_Japan_LBT = 0x12;
    public const int DOMAIN_STD_INDEX_Israel = 0x16;
    public const int DOMAIN_STD_INDEX_Vietnam_ETSI = 0x18;
    public const int DOMAIN_STD_INDEX_India = 0x19;
    public const int DOMAIN_STD_INDEX_LAOS_ETSI = 0x1c;
    public const int DOMAIN_STD_INDEX_CAMBODIA_ETSI = 0x1f;
}
