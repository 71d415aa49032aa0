<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_compmodel" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
