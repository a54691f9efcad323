// The namespace DefaultMode imports; the battle's random stream is ixranex.common.RandomUtil.
namespace ixranex.common.random
{
}
