// Usings every file of Ralmevik.Core shares; the files written with a file-scoped namespace
// (namespace X;) carry few or no usings of their own and rely on these.
global using System;
global using System.Collections.Generic;
global using System.Collections.ObjectModel;
global using System.Linq;
global using System.Threading;
global using System.Threading.Tasks;
global using MvvmCross;
global using MvvmCross.Commands;
global using MvvmCross.Navigation;
global using MvvmCross.ViewModels;
global using Ralmevik.Core.Interfaces;
global using Ralmevik.Core.Tools.Helpers;
global using Ralmevik.Core.ViewModels;
global using Ralmevik.Core.ViewModels.Cells;
// Types of the DTO root that these files name bare; aliased one by one, because importing the
// whole root would clash with Ralmevik.DTO.Salesforce (Customer, Order, Product).
global using AppLaunch = Ralmevik.DTO.AppLaunch;
global using Brand = Ralmevik.DTO.Brand;
global using Device = Ralmevik.DTO.Device;
global using PoolProfile = Ralmevik.DTO.PoolProfile;
global using WaterTest = Ralmevik.DTO.WaterTest;
