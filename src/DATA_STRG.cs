// CSecureVar のストレージ 1 区画 (配列で確保してすぐ中身を入れるので struct)
public struct DATA_STRG
{
	public byte[] acStorage;
	public byte[] acGarbage;
	public bool bActive;
}
