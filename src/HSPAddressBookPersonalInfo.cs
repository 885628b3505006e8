/* 
address book personal information
*/
public class HSPAddressBookPersonalInfo
{
   private string _name;
   private string _phoneNo;

   /// <summary>
   /// Stores both values as given, with no null or format checks; the getters return them
   /// unchanged.
   /// </summary>
   public HSPAddressBookPersonalInfo(string name, string phoneNo)
   {
      _name = name;
      _phoneNo = phoneNo;
   }

   public string GetName()
   {
      return _name;
   }

   public string GetPhoneNo()
   {
      return _phoneNo;
   }
}
