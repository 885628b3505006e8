// HSPExampleUtil.cs, HSPUiExample.cs and ProfileExample.cs import this namespace; nothing is taken from it.
namespace NHSP
{
}
