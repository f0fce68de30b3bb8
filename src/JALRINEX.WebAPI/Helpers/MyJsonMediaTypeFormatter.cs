/*
 * Provides a JSON formatter whose member selector reports no member as required, so missing JSON
 * properties never cause required-member errors during deserialization.
 */
using System.Net.Http.Formatting;

namespace JALRINEX.WebAPI
{
    public class MyJsonMediaTypeFormatter : JsonMediaTypeFormatter
    {
        public MyJsonMediaTypeFormatter()
        {
            RequiredMemberSelector = new MyRequiredMemberSelector();
        }
    }

    public class MyRequiredMemberSelector : System.Net.Http.Formatting.IRequiredMemberSelector
    {
        public bool IsRequiredMember(System.Reflection.MemberInfo member)
        {
            return false;
        }
    }
}
