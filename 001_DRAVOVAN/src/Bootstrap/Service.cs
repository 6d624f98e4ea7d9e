using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bootstrap;
using Metadata;
using Attributes;
using Buffers;

namespace Bootstrap {
    
    internal class Initializer
    {
		private static bool initialized;
		internal static void EnsureInitialized() {
		}
		public Initializer()
		{
		}
	}
}

namespace Metadata {
	internal class MetadataResolver
    {
		internal static System.ModuleHandle CurrentModuleHandle;

		internal static RuntimeTypeHandle GetTypeHandle(int token)
		{
			return MetadataResolver.CurrentModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}
		internal static RuntimeFieldHandle GetFieldHandle(int token)
		{
			return MetadataResolver.CurrentModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		public MetadataResolver()
		{
			Bootstrap.Initializer.EnsureInitialized();
		}

        static MetadataResolver(){
            Bootstrap.Initializer.EnsureInitialized();
			MetadataResolver.CurrentModuleHandle = typeof(MetadataResolver).Assembly.GetModules()[0].ModuleHandle;
		}
    }
}

namespace Attributes {
	[ComVisible(true)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
	internal sealed class CustomFlagsAttribute : Attribute
	{
		public bool GetEnabled()
		{
			return this.enabled;
		}
		public void SetEnabled(bool value)
		{
			this.enabled = value;
		}
		public bool GetVisible()
		{
			return this.visible;
		}
		public void SetVisible(bool value)
		{
			this.visible = value;
		}
		public bool GetEditable()
		{
			return this.editable;
		}
		public void SetEditable(bool value)
		{
			this.editable = value;
		}
		private bool enabled;
		private bool visible;
		private bool editable;
		public CustomFlagsAttribute()
		{
            Bootstrap.Initializer.EnsureInitialized();
			this.enabled = true;
			this.visible = true;
			this.editable = true;
		}
	}
}

namespace Buffers {
    internal class ByteBuffers {
		internal static byte[] EmptyBuffer;
		public ByteBuffers()
        {
            Bootstrap.Initializer.EnsureInitialized();
        }

		static ByteBuffers()
		{
            Bootstrap.Initializer.EnsureInitialized();
			ByteBuffers.EmptyBuffer = new byte[0];
		}
	}
}

internal class IndexLookup {
	internal static Dictionary<string, int> Indexes;
}

namespace DRAVOVAN.ServiceReference1 {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[System.ServiceModel.ServiceContractAttribute(Namespace="http://dataservice.example/", ConfigurationName="ServiceReference1.WebSqlsSoap")]
	public interface WebSqlsSoap {
		
		[System.ServiceModel.OperationContractAttribute(Action="http://dataservice.example/BuidUPD", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute()]
		int BuidUPD(string strusername, string strpassword, System.Data.DataSet myds);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://dataservice.example/BuidCT", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute()]
		int BuidCT(string strusername, string strpassword, System.Data.DataSet myds);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://dataservice.example/BuildDS", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute()]
		System.Data.DataSet BuildDS(string strusername, string strpassword, System.Data.DataSet myds);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://dataservice.example/Rman", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute()]
		string Rman(string strusername, string strpassword, string strpn, System.Data.DataSet myds);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://dataservice.example/existpcno", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute()]
		string existpcno(string strusername, string strpassword, string strpn);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://dataservice.example/existXTPCH", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute()]
		string existXTPCH(string strusername, string strpassword, string strpn);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://dataservice.example/BuidXMLs", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute()]
		void BuidXMLs(string strusername, string strpassword, string strpcno, int icounts, System.Data.DataSet myds);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://dataservice.example/AppendData", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute()]
		int AppendData(string strusername, string strpassword, System.Data.DataSet myds);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://dataservice.example/SelectDs", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute()]
		System.Data.DataSet SelectDs(string strusername, string strpassword, System.Data.DataSet myds);

	}
}
