// CSecureVar 저장소 1칸 (배열로 잡고 바로 내용을 넣으므로 struct)
public struct DATA_STRG
{
	public byte[] acStorage;
	public byte[] acGarbage;
	public bool bActive;
}
