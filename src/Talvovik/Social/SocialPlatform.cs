/*
 * Inherits every BaseSocialPlatform default unchanged, adding no members of its own.
 */
namespace Talvovik.Social
{
  public class SocialPlatform : BaseSocialPlatform
  {
  }
}
