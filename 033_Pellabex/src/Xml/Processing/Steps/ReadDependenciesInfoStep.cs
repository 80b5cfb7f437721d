/*
 * Fills in the operand and operator content of dependencies already in the DeviceDescription by
 * re-reading the device XML with a forward-only XmlReader. Process opens a fresh stream from the
 * provider and passes it to ReadDependencies. That method attaches device-level dependency
 * elements by their index attribute and hands the functions element to ReadFunctionDependencies.
 * Both then call ReadDependency, which builds each object through the injected factories. Unknown
 * indices and factory failures clear CanContinue and add a PipelineStepException, but the
 * description is still returned.
 */
using System;
using System.Linq;
using System.Xml;
using Pellabex.Models;
using Pellabex.Utils;
using Pellabex.Xml.Processing.Dependencies;

namespace Pellabex.Xml.Processing.Steps
{
	public class ReadDependenciesInfoStep : PipelineStepBase
	{
		private readonly IOperatorFactory _operatorFactory;
		private readonly IOperandFactory _operandFactory;
		public ReadDependenciesInfoStep(IXmlFileStreamProvider xmlInfoProvider, IOperatorFactory operatorFactory, IOperandFactory operandFactory) : base(xmlInfoProvider)
		{
			_operandFactory = operandFactory;
			_operatorFactory = operatorFactory;
		}

		public override DeviceDescription Process(DeviceDescription deviceDescription)
		{
			// Starts true. Any unmatched index or parse failure below sets it false.
			CanContinue = true;
			// With CloseInput set, disposing the reader also closes the provider's stream.
			using (var xmlReader = XmlReader.Create(_xmlInfoProvider.ProvideDeviceFileStream(), new XmlReaderSettings { CloseInput = true }))
			{
				return ReadDependencies(deviceDescription, xmlReader);
			}
			
		}

		public DeviceDescription ReadDependencies(DeviceDescription deviceDescription, XmlReader xmlReader)
		{
			xmlReader.MoveToContent();
			while (xmlReader.Read())
			{
				// Name is checked on every node, so both the start and end tags of functions get
				// here. ReadFunctionDependencies returns at once for a non-start node.
				if (xmlReader.Name == "functions")
				{
					ReadFunctionDependencies(deviceDescription, xmlReader);
				}
				else if (xmlReader.Name == "dependency")
				{
					var dependencyIndex = xmlReader.GetAttribute("index");
					// Indices are matched as strings, so "0x01" and "0x1" do not match each other.
					var dependency = deviceDescription.Dependencies.FirstOrDefault(x => x.Index == dependencyIndex);
					if (dependency != null)
					{
						dependency.DependencyInfo = ReadDependency(xmlReader);
					}
					else if (dependencyIndex != null && dependency == null)
					{
						CanContinue = false;
						_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectDependencyException));
					}
				}
			}
			return deviceDescription;
		}

		/// <summary>
		/// Pairs XML with the model by position: the nth node named function is treated as
		/// Functions[n], and each node named dependency inside it counts toward that function's
		/// Dependencies. The loops stop once the model's counts are reached. Reading therefore
		/// relies on the XML holding the same number of functions and dependencies, in the same
		/// order, as the model.
		/// </summary>
		private void ReadFunctionDependencies(DeviceDescription deviceDescription, XmlReader xmlReader)
		{
			if (!xmlReader.IsStartElement())
				return;
			int functionIndex = 0;
			while (functionIndex != deviceDescription.Functions.Count())
			{
				xmlReader.Read();
				if (xmlReader.Name == "function")
				{
					int dependencyIndex = 0;
					while (dependencyIndex != deviceDescription.Functions[functionIndex].Dependencies.Count())
					{
						xmlReader.Read();
						if (xmlReader.Name == "dependency")
						{
							var dependencyIndexString = xmlReader.GetAttribute("index");
							var dependency  = deviceDescription.Functions[functionIndex].Dependencies.FirstOrDefault(x => x.Index == dependencyIndexString);
							if (dependency != null)
							{
								dependency.DependencyInfo = ReadDependency(xmlReader);
							}
							else if (dependencyIndexString != null && dependency == null)
							{
								CanContinue = false;
								_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectDependencyException));
							}
							// Counted even when the index is unknown, so an unmatched element
							// still uses up one of the function's expected dependencies.
							dependencyIndex++;

						}
					}
					functionIndex++;

				}
			}
		}

		/// <summary>
		/// Reads forward to the next node named dependency, normally this element's end tag, and
		/// adds objects in document order. A node whose name contains "operand" or "operator" goes
		/// to the matching factory, which receives the reader at that node. Any exception is
		/// recorded and null is returned, and the callers store that null as the dependency's
		/// DependencyInfo.
		/// </summary>
		private DependencyInfo ReadDependency(XmlReader xmlReader)
		{
			try
			{
				var dependencyInfo = new DependencyInfo();
				while (xmlReader.Read())
				{
					if (xmlReader.Name == "dependency")
						break;
					if (xmlReader.Name.Contains("operand"))
					{
						dependencyInfo.DependencyObjects.Add(_operandFactory.Create(xmlReader));
					}
					if (xmlReader.Name.Contains("operator"))
					{
						dependencyInfo.DependencyObjects.Add(_operatorFactory.Create(xmlReader));
					}
				}

				return dependencyInfo;
			}
			catch (Exception e)
			{
				CanContinue = false;
				_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.ParseDependencyObjectException, e));
				return null;
			}

		}
	}
}
