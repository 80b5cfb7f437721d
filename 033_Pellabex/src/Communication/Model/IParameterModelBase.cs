/*
 * Generic model that looks up one parameter by a handle of type THandle and can also list all
 * parameters.
 */
using System.Collections.Generic;
using Pellabex.Communication.Model.Parameters;

namespace Pellabex.Communication.Model
{
	public interface IParameterModelBase<T, THandle>
	{
		T GetParameter(THandle handle);
		IEnumerable<IParameter> GetParameters();
	}
}
