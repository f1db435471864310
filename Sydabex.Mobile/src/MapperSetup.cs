using AutoMapper;
using AutoMapper.Configuration;
using Sydabex.Core.Helpers;
using Sydabex.Core.Infrastructure.Mapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Sydabex.Mobile
{
    public static class MapperSetup
    {
        public static void Init()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // On iOS the assemblies are loaded from the *.dll files next to the executing assembly
            // instead of using those already in the AppDomain.
            if (Device.RuntimePlatform == "iOS")
            {
                var allAssemblies = new List<Assembly>();
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var dllList = Directory.GetFiles(path, "*.dll");
                foreach (var dll in dllList) { allAssemblies.Add(Assembly.LoadFile(dll)); }

                assemblies = allAssemblies.ToArray();
            }

            // Every class implementing ISydabexMapper is instantiated through its parameterless
            // constructor; a class lacking one makes CreateInstance throw. The query is lazy and
            // runs inside the configuration callback.
            var mappers = assemblies.SelectMany(item => item.GetTypes())
                .Where(item => item.IsClass)
                .Where(item => item.GetInterfaces().Contains(typeof(ISydabexMapper)))
                .Select(Activator.CreateInstance)
                .Select(item => item as ISydabexMapper)
                .Where(item => item != null);


            // The static Mapper gets the configuration, since services call Mapper.Instance; the
            // Sydabex mapper shares the same configuration.
            Mapper.Initialize(cfg =>
            {
                // Maps AutoMapper creates on first use may leave destination members unset (as
                // the app's list models expect).
                cfg.ValidateInlineMaps = false;
                // Built-in profiles are added before the discovered mappers register theirs.
                cfg.AddProfile<MeasurementCommon.Service.Mapper.MappingRegister>();
                cfg.AddProfile<ServiceOrderCommon.Service.Mapper.MappingRegister>();
                foreach (var mapper in mappers)
                {
                    mapper.Register(cfg);
                }

                // .NET's Enumerable now also declares private generic extension methods (MaxFloat,
                // ...) whose constraints AutoMapper 8 does not check when it closes them over a
                // member type; only the public ones are kept, as AutoMapper had them on UWP.
                foreach (var profile in ((MapperConfigurationExpression)cfg).Profiles.Prepend((IProfileConfiguration)cfg))
                {
                    ((List<MethodInfo>)profile.SourceExtensionMethods).RemoveAll(item => !item.IsPublic);
                }
            });

            AutoMapperConfiguration.Init((MapperConfiguration)Mapper.Configuration);
        }
    }
}
