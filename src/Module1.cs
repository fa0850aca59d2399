namespace PMNumDataPrep
{
	// Shared state of the module: the saved copy of the run-time data (z_RTData_*)
	// kept by CFileManager.SaveRestoreReservoirShape, the batch setting kept between
	// openings of the window, and the last mouse position.
	internal static class Module1
	{
		/// <summary>
		/// These static fields hold only one saved copy at a time, so a later save overwrites an
		/// earlier one that has not been restored.
		/// </summary>
		internal static bool z_RTData_bBatchMode, z_RTData_bDoingPanMesh, z_RTData_bDoingPanMeshTCX, z_RTData_bDrawing,
			z_RTData_bDrawingLine, z_RTData_bElevation, z_RTData_bLineDrawn, z_RTData_bMovingNode, z_RTData_bMovingRes,
			z_RTData_bMovingXAxis, z_RTData_bMovingYAxis, z_RTData_bOriginalMutliphaseOption, z_RTData_bPanMeshDataInit,
			z_RTData_bPanMeshDataValid, z_RTData_bShowMap, z_RTData_bShowNodeID, z_RTData_bShowRegionKey,
			z_RTData_bUsingMap, z_RTData_bUsingUTM;
		internal static double z_RTData_dSTDAngle, z_RTData_dSTDRadius, z_RTData_dXDistance, z_RTData_dXMax,
			z_RTData_dXMin, z_RTData_dYDistance, z_RTData_dYMax, z_RTData_dYMin;
		internal static int z_RTData_iCurrentLine, z_RTData_iCurrentMaxLines, z_RTData_iCurrentMaxNodes,
			z_RTData_iCurrentMaxRegions, z_RTData_iCurrentNode, z_RTData_iCurrentRegion, z_RTData_iCurrentSubLayer,
			z_RTData_iEliminatedNodes, z_RTData_iLayer, z_RTData_iNoLines, z_RTData_iNumTemplateControlPoints,
			z_RTData_iOldXAxisShift, z_RTData_iOldYAxisShift, z_RTData_iProductionLayer, z_RTData_iProductionRegion,
			z_RTData_iSelectedNode, z_RTData_iXAxisShift, z_RTData_iYAxisShift, z_RTData_lMapHeight, z_RTData_lMapWidth;

		// batch mode and run count (RTData.bBatchMode, RTData.iBatchNum), SaveRestoreBatchSetting
		internal static bool bSavedBatchMode;
		/// <summary>
		/// These are static, so the setting outlives the window but not the process. They are false
		/// and zero until first saved.
		/// </summary>
		internal static int iSavedBatchNum;

		// last mouse position seen by ReservoirPanel_MouseMove
		internal static int xOldMouseEventPosition, yOldMouseEventPosition;
	}
}
