using CookComputing.XmlRpc;
using Autofac;
using Autofac.Core;

using lanleLor.Ip.IPRS30.Interfaces;

namespace lanleLor.Ip.Communication
{
}
